#!/bin/bash
# The one command that builds everything and runs all tests: under Mono, in Xvfb, with the Windows
# stand-in on the library path and a throw-away HOME (the tests write the registry, the app's data
# folder and shortcuts there). Extra arguments go to dotnet test (e.g. --filter Name~Overlay).
set -e
cd "$(dirname "$0")/.."
dotnet build tests/CoolCursors.Tests.csproj -nologo -v q
export LD_LIBRARY_PATH="$PWD/stubs/win32/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_IOMAP=all
HOME="$(mktemp -d)" xvfb-run -a -s "-screen 0 1280x800x24" dotnet test tests/CoolCursors.Tests.csproj --no-build "$@"
