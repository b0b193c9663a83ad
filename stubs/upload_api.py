#!/usr/bin/env python3
"""Stand-in for the chunked-upload web API that FileRepository.UploadWebApiAsync posts to (not available here).

Each POST is multipart content with one file part and a "model" header holding the UploadModel as
JSON. The parts of one TransportAccessToken are kept until the last (CurrentIndex == TotalFiles)
arrives; they are then joined, in order, at the model's save path (GetSavePath / GetSaveFileName)
under this server's own folder. It answers "" on success and an error text otherwise; a model with
CancelUpload drops the parts of its token.
Usage: upload_api.py PORT FOLDER
"""
import json
import os
import re
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ROOT = sys.argv[2] if len(sys.argv) > 2 else "uploads"
lock = threading.Lock()
parts = {}  # transport token -> {index: bytes}


def save_target(model):
    """The model's save path as a path under ROOT: drive letters and leading separators dropped."""
    save_path = re.sub(r"^[A-Za-z]:", "", model["SavePath"].replace("\\", "/")).lstrip("/")
    folder, name = os.path.split(save_path)
    if "." not in name:
        folder, name = save_path, model["SourceFileName"]
    if ".." in folder.split("/"):
        raise ValueError("Save path leaves the upload folder")
    return os.path.join(ROOT, folder, name)


def file_part(content_type, body):
    boundary = re.search(r'boundary="?([^";]+)"?', content_type).group(1).encode()
    for section in body.split(b"--" + boundary):
        head, sep, data = section.partition(b"\r\n\r\n")
        if sep and b"content-disposition" in head.lower():
            return data[:-2] if data.endswith(b"\r\n") else data
    raise ValueError("No file part in the request")


class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def answer(self, text):
        data = json.dumps(text).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            model = json.loads(self.headers["model"])
            token = model["TransportAccessToken"]
            if model.get("CancelUpload"):
                with lock:
                    parts.pop(token, None)
                return self.answer("")
            with lock:
                received = parts.setdefault(token, {})
                received[model["CurrentIndex"]] = file_part(self.headers["Content-Type"], body)
                if len(received) < model["TotalFiles"]:
                    return self.answer("")
                parts.pop(token)
            target = save_target(model)
            os.makedirs(os.path.dirname(target), exist_ok=True)
            with open(target, "wb") as out:
                for index in sorted(received):
                    out.write(received[index])
            self.answer("")
        except Exception as error:  # the client shows any text as the upload's error
            self.answer("Upload failed: %s" % error)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.daemon_threads = True
    server.serve_forever()
