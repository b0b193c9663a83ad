#!/usr/bin/env python3
"""Stand-in for the chat server's ASP.NET SignalR 2 hub "ChatHub" (the server packages are not served).

Speaks the SignalR 2 HTTP protocol that Microsoft.AspNet.SignalR.Client uses (negotiate, connect,
reconnect, start, send, poll, ping, abort, over long polling) and does the hub's
work: FN_REGISTER_ME(user, connectionId) remembers the user, Logout(user, connectionId) forgets it,
SendJSON(json) sends "SendJSON" with that json to every connection, and Send(user, text) sends
"SendJSON" with a ccms_chat Toast from that user to "all".
Usage: chat_hub.py PORT
"""
import json
import sys
import threading
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HUB = "ChatHub"
lock = threading.Condition()
connections = {}  # connection id -> {"user": name, "messages": [(cursor, message)], "open": bool}
cursor = [0]


def broadcast(method, *args):
    with lock:
        cursor[0] += 1
        for conn in connections.values():
            conn["messages"].append((cursor[0], {"H": HUB, "M": method, "A": list(args)}))
        lock.notify_all()


def take(conn, wait):
    """The messages waiting for a connection, waiting up to `wait` seconds for one."""
    with lock:
        if not conn["messages"] and conn["open"]:
            lock.wait(wait)
        messages, conn["messages"] = conn["messages"], []
        return {"C": "d-%d" % cursor[0], "M": [m for _, m in messages]}


def invoke(conn_id, call):
    method, args = call.get("M", ""), call.get("A", [])
    with lock:
        conn = connections.get(conn_id)
        if method == "FN_REGISTER_ME" and conn is not None:
            conn["user"] = args[0]
        elif method == "Logout" and conn is not None:
            conn["user"] = None
    if method == "SendJSON":
        broadcast("SendJSON", args[0])
    elif method == "Send":
        broadcast("SendJSON", json.dumps({"From": args[0], "To": "all", "Message": args[1]}))
    return {"I": call.get("I")}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, *args):
        pass

    def reply(self, body, content_type="application/json; charset=UTF-8"):
        data = body.encode() if isinstance(body, str) else json.dumps(body).encode()
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def handle_request(self, form):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        action = url.path.rstrip("/").rsplit("/", 1)[-1]
        conn_id = query.get("connectionToken", "")
        conn = connections.get(conn_id)
        if action == "negotiate":
            conn_id = str(uuid.uuid4())
            with lock:
                connections[conn_id] = {"user": None, "messages": [], "open": True}
            self.reply({"Url": "/signalr", "ConnectionToken": conn_id, "ConnectionId": conn_id,
                        "KeepAliveTimeout": None, "DisconnectTimeout": 30.0, "ConnectionTimeout": 110.0,
                        "TryWebSockets": False, "ProtocolVersion": query.get("clientProtocol", "1.5"),
                        "TransportConnectTimeout": 5.0, "LongPollDelay": 0.0})
        elif conn is None:
            self.send_error(404, "Unknown connection")
        elif query.get("transport") != "longPolling":
            # Only long polling is spoken here: the client falls back to it at once.
            self.send_error(400, "Only the longPolling transport is supported")
        elif action in ("connect", "reconnect"):
            self.reply({"C": "d-%d" % cursor[0], "S": 1, "M": []})
        elif action == "poll":
            self.reply(take(conn, 20))
        elif action == "start":
            self.reply({"Response": "started"})
        elif action == "ping":
            self.reply({"Response": "pong"})
        elif action == "send":
            self.reply(invoke(conn_id, json.loads(form.get("data", "{}"))))
        elif action == "abort":
            with lock:
                conn["open"] = False
                connections.pop(conn_id, None)
                lock.notify_all()
            self.reply("")
        else:
            self.send_error(404)

    def do_GET(self):
        self.handle_request({})

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode()
        self.handle_request({k: v[0] for k, v in parse_qs(body).items()})


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.daemon_threads = True
    server.serve_forever()
