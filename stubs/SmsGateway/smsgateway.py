# Stand-in for the SMS gateway the program sends member messages to (HttpRequestHelper): receives
# GET ?user=&password=&phone=&text=, appends each message as one JSON line to DATA/messages.jsonl
# and answers a short success text. Usage: smsgateway.py BIND_IP PORT DATA_DIR
import json, os, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

ip, port, data = sys.argv[1], int(sys.argv[2]), sys.argv[3]
os.makedirs(data, exist_ok=True)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        q = {k: v[0] for k, v in parse_qs(urlparse(self.path).query, keep_blank_values=True).items()}
        if not q.get("phone") or not q.get("text"):
            return self.answer(400, "ERROR: phone and text are required")
        q["time"] = time.strftime("%Y-%m-%d %H:%M:%S")
        with open(os.path.join(data, "messages.jsonl"), "a", encoding="utf-8") as f:
            f.write(json.dumps(q, ensure_ascii=False) + "\n")
        self.answer(200, "OK")

    def answer(self, code, text):
        body = text.encode()
        self.send_response(code)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer((ip, port), Handler).serve_forever()
