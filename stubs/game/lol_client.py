#!/usr/bin/env python3
"""Stand-in for the running game client whose match data LOLRunOper polls: serves
https://127.0.0.1:2999/liveclientdata/allgamedata (self-signed certificate, as the real client has) from a JSON
file that is read again on every request, so that events appended to the file are new events of the match.
Usage: python3 lol_client.py [allgamedata.json]   (default: allgamedata.json beside this script)"""
import http.server, os, ssl, subprocess, sys, tempfile

DATA = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "allgamedata.json")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.split("?")[0] != "/liveclientdata/allgamedata":
            self.send_error(404)
            return
        with open(DATA, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


folder = tempfile.mkdtemp()
cert, key = os.path.join(folder, "cert.pem"), os.path.join(folder, "key.pem")
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "1", "-subj", "/CN=127.0.0.1",
                "-keyout", key, "-out", cert], check=True, capture_output=True)
server = http.server.ThreadingHTTPServer(("127.0.0.1", 2999), Handler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(cert, key)
server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()
