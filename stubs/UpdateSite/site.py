#!/usr/bin/env python3
# A stand-in for the app's update site (StudioForm's UpdateOrigin), which can't be reached from here.
# It serves the two files the app asks for, /version.json and /Cool-Cursors-Update.exe.gz (the query
# string is ignored), from one folder over HTTP on 127.0.0.1; any other path is 404. The app is pointed
# at it with the environment variable COOL_CURSORS_UPDATE_ORIGIN=http://127.0.0.1:<port>.
#
#   python3 stubs/UpdateSite/site.py serve <folder> [port]
#       Serves the folder; port 0 (the default) picks a free one. The first line printed is the origin.
#   python3 stubs/UpdateSite/site.py publish <new "Cool Cursors.exe"> <version x.y.z> <folder>
#       Puts a build into the folder the way the app reads it: the exe gzipped, and version.json
#       {"version": "x.y.z", "appDownload": "/Cool-Cursors-Update.exe.gz", "appSha256": <SHA-256 of the exe>}.
#       The version must be the exe's assembly version (x.y.z.0), or the app refuses the download.
import gzip
import hashlib
import http.server
import json
import os
import sys

FILES = {"/version.json": "application/json", "/Cool-Cursors-Update.exe.gz": "application/gzip"}


def serve(folder, port):
    class Handler(http.server.BaseHTTPRequestHandler):
        def do_GET(self):
            path = self.path.split("?", 1)[0]
            file = os.path.join(folder, path.lstrip("/"))
            if path not in FILES or not os.path.isfile(file):
                self.send_error(404)
                return
            with open(file, "rb") as f:
                body = f.read()
            self.send_response(200)
            self.send_header("Content-Type", FILES[path])
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, fmt, *args):
            sys.stderr.write("update site: " + (fmt % args) + "\n")

    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("http://127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()


def publish(exe, version, folder):
    os.makedirs(folder, exist_ok=True)
    with open(exe, "rb") as f:
        data = f.read()
    with gzip.open(os.path.join(folder, "Cool-Cursors-Update.exe.gz"), "wb") as f:
        f.write(data)
    manifest = {"version": version, "appDownload": "/Cool-Cursors-Update.exe.gz",
                "appSha256": hashlib.sha256(data).hexdigest()}
    with open(os.path.join(folder, "version.json"), "w") as f:
        json.dump(manifest, f)


if __name__ == "__main__":
    if len(sys.argv) in (3, 4) and sys.argv[1] == "serve":
        serve(sys.argv[2], int(sys.argv[3]) if len(sys.argv) == 4 else 0)
    elif len(sys.argv) == 5 and sys.argv[1] == "publish":
        publish(sys.argv[2], sys.argv[3], sys.argv[4])
    else:
        sys.exit("usage: site.py serve <folder> [port] | publish <exe> <version> <folder>")
