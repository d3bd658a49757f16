#!/usr/bin/env python3
"""Stand-in for the audio post-processing service that ServiceOper("DTS", 3000) talks to: listens on
127.0.0.1:3000; each request is one line of JSON (a MethodResult whose RequestStr holds a device's settings: APO,
spatial, rooms, EQ band gains, ...), and each answer is one line of JSON: err_code 0 and, in Tag, the settings the
service now keeps for that device (GetOrSet 1 = set them from the request, 0 = only read them).
Usage: python3 dts_service.py [port]"""
import json, socketserver, sys

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 3000
settings = {}


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        for line in self.rfile:
            request = json.loads(line)
            answer = {"err_code": 0, "Protocol": request.get("Protocol"), "RequestStr": request.get("RequestStr")}
            try:
                wanted = json.loads(request.get("RequestStr") or "{}")
                device = (wanted.get("Vid"), wanted.get("Pid"))
                if wanted.get("GetOrSet", 1) == 1 or device not in settings:
                    settings[device] = dict(wanted, IsConnection=True)
                answer["Tag"] = json.dumps(settings[device])
            except (ValueError, AttributeError) as error:
                answer.update(err_code=9, err_msg=str(error))
            self.wfile.write((json.dumps(answer) + "\n").encode())


socketserver.ThreadingTCPServer.allow_reuse_address = True
with socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Handler) as server:
    server.serve_forever()
