#!/usr/bin/env python3
"""Stand-in for the VPN service that MileRex calls; the real service cannot be had here.
It logs in the users of data.json, hands out a token and answers config, servers, sample and
userinfo for that token's user, 401 without a valid token. Its users have no paid subscription.
Start: python3 stubs/vpn-api/server.py PORT (it listens on 127.0.0.1)."""
import json
import os
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
TOKENS = {}


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body=None):
        data = b"" if body is None else json.dumps(body).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        if self.path != "/login":
            return self.answer(404)
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        except ValueError:
            return self.answer(400)
        user = DATA["users"].get(body.get("email"))
        if user is None or user["password"] != body.get("password"):
            return self.answer(401)
        token = secrets.token_hex(16)
        TOKENS[token] = body["email"]
        self.answer(200, {"token": token})

    def do_GET(self):
        if self.path == "/clients/windows.json":
            return self.answer(200, DATA["update"])
        auth = self.headers.get("Authorization", "")
        email = TOKENS.get(auth[len("Bearer "):]) if auth.startswith("Bearer ") else None
        if email is None:
            return self.answer(401)
        user = DATA["users"][email]
        answers = {
            "/config": {"user_email": email, "ovpn_config": user["config"]},
            "/servers": DATA["servers"],
            "/sample": {"ovpn": DATA["sample"]},
            "/userinfo": user["userinfo"],
        }
        if self.path in answers:
            return self.answer(200, answers[self.path])
        self.answer(404)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
