#!/bin/sh
# Builds the Windows stand-in (win32.c) into stubs/win32/bin: libwin32stub.so and one name per DLL
# that Mono looks for (user32.dll -> libuser32.so, ...). kernel32.dll goes through dllmap.config.
# Run with LD_LIBRARY_PATH=<repo>/stubs/win32/bin and "Cool Cursors.exe.config" (= dllmap.config)
# beside the exe.
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -Wall -fvisibility=hidden -o bin/libwin32stub.so win32.c -lXss -lXext -lX11 -lpthread -ldl
for d in user32 gdi32 dwmapi winmm shcore; do ln -sf libwin32stub.so "bin/lib$d.so"; done
