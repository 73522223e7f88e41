"""Stand-in for the product's bundled helper app, which is not in this repository.

Binds 127.0.0.1 on a free port, prints "VALVOVEX_READY <port> <token>", and serves the page at /
and the state at /api/state, the latter only with the right X-ValvoVex-Token header.
"""
import http.server
import json
import secrets

TOKEN = secrets.token_hex(16)
PAGE = b"""<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>ValvoVex</title></head>
<body><h1>ValvoVex</h1><p>The helper service is running.</p></body></html>"""


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path == "/api/state":
            if self.headers.get("X-ValvoVex-Token") != TOKEN:
                return self.answer(403, "text/plain", b"forbidden")
            return self.answer(200, "application/json", json.dumps({"credits": 0}).encode())
        if self.path == "/":
            return self.answer(200, "text/html; charset=utf-8", PAGE)
        self.answer(404, "text/plain", b"not found")

    def answer(self, status, kind, body):
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


server = http.server.ThreadingHTTPServer(("127.0.0.1", 0), Handler)
print("VALVOVEX_READY", server.server_address[1], TOKEN, flush=True)
server.serve_forever()
