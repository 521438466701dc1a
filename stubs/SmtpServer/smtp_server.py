#!/usr/bin/env python3
"""Stand-in for the mail server the timed backup mails through (smtp.qq.com:25): a minimal SMTP server on
the standard library. It offers STARTTLS with the certificate CERT (its key KEY); any AUTH LOGIN/PLAIN
is accepted. Each mail is kept in FOLDER as N.eml, and each attachment beside it as N-name.
Usage: smtp_server.py HOST PORT FOLDER CERT KEY"""
import email, email.policy, os, re, socketserver, ssl, sys

host, port, folder = sys.argv[1], int(sys.argv[2]), sys.argv[3]
os.makedirs(folder, exist_ok=True)
tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
tls.load_cert_chain(sys.argv[4], sys.argv[5])
tls.minimum_version = ssl.TLSVersion.MINIMUM_SUPPORTED  # Mono's SmtpClient speaks only TLS 1.0, which OpenSSL 3
tls.set_ciphers("DEFAULT:@SECLEVEL=0")                    # allows at security level 0 only


class Smtp(socketserver.StreamRequestHandler):
    def say(self, *lines):
        self.wfile.write("".join(l + "\r\n" for l in lines).encode())

    def handle(self):
        self.say("220 stand-in ESMTP")
        for line in iter(lambda: self.rfile.readline(), b""):
            words = line.decode("utf-8", "replace").split()
            verb = words[0].upper() if words else ""
            if verb in ("EHLO", "HELO"):
                self.say("250-stand-in", "250-STARTTLS", "250-AUTH LOGIN PLAIN", "250 8BITMIME")
            elif verb == "STARTTLS":
                self.say("220 ready to start TLS")
                self.connection = tls.wrap_socket(self.connection, server_side=True)
                self.rfile, self.wfile = self.connection.makefile("rb"), self.connection.makefile("wb", 0)
            elif verb == "AUTH":
                prompts = ["VXNlcm5hbWU6", "UGFzc3dvcmQ6"] if words[1].upper() == "LOGIN" else [""]
                for prompt in prompts[len(words) - 2:]:
                    self.say("334 " + prompt)
                    self.rfile.readline()
                self.say("235 accepted")
            elif verb == "DATA":
                self.say("354 end with <CRLF>.<CRLF>")
                data = b""
                for l in self.rfile:
                    if l.rstrip(b"\r\n") == b".":
                        break
                    data += l[1:] if l.startswith(b"..") else l
                self.save(data)
                self.say("250 queued")
            elif verb == "QUIT":
                return self.say("221 bye")
            else:
                self.say("250 ok")

    def save(self, data):
        n = len([f for f in os.listdir(folder) if f.endswith(".eml")]) + 1
        with open(os.path.join(folder, "%d.eml" % n), "wb") as f:
            f.write(data)
        for part in email.message_from_bytes(data, policy=email.policy.default).iter_attachments():
            name = re.split(r"[\\/]", part.get_filename() or "attachment")[-1]
            with open(os.path.join(folder, "%d-%s" % (n, name)).encode(), "wb") as f:
                f.write(part.get_payload(decode=True))


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer((host, port), Smtp).serve_forever()
