#!/usr/bin/env bash
# Starts (start DIR) or stops (stop DIR) the stand-in servers, keeping their data and logs in DIR.
set -e
source "$(dirname "${BASH_SOURCE[0]}")/env.sh"
cmd=$1; data=$(mkdir -p "$2" && cd "$2" && pwd)
if [ "$cmd" = stop ]; then
  for f in "$data"/*.pid; do [ -f "$f" ] && { kill "$(cat "$f")" 2>/dev/null || true; }; rm -f "$f"; done
  exit 0
fi
start() { # name, command...
  local name=$1; shift
  nohup "$@" > "$data/$name.log" 2>&1 &
  echo $! > "$data/$name.pid"
}
start smsgateway python3 "$root/stubs/SmsGateway/smsgateway.py" "$HY_SERVER" 8831 "$data/smsgateway"
start sqlserver dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" "$data/huiyuansoft_Data.db" 8829 --bind "$HY_SERVER" --schema "$root/src/huiyuansoft_Data.sql"
# The mail stand-in's certificate: made once per user and put in this user's Mono trust store (btls's
# hashed folder). Mono matches a host, an address too, against the DNS names only.
cfg=${XDG_CONFIG_HOME:-$HOME/.config}; tls=$cfg/hy-standins
[ -f "$tls/smtp.crt" ] || { mkdir -p "$tls"; openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=hy stand-in mail server" -addext basicConstraints=critical,CA:FALSE \
  -addext "subjectAltName=IP:127.0.0.1,IP:127.0.0.2,DNS:localhost,DNS:127.0.0.1,DNS:127.0.0.2" -keyout "$tls/smtp.key" -out "$tls/smtp.crt" 2>/dev/null; }
mkdir -p "$cfg/.mono/new-certs/Trust" && cp "$tls/smtp.crt" "$cfg/.mono/new-certs/Trust/$(openssl x509 -subject_hash -noout -in "$tls/smtp.crt").0"
start smtp python3 "$root/stubs/SmtpServer/smtp_server.py" "$HY_SERVER" 2525 "$data/mail" "$tls/smtp.crt" "$tls/smtp.key"
start update python3 "$root/stubs/UpdateServer/update_server.py" "$HY_SERVER" 8830
for i in $(seq 50); do (exec 3<>/dev/tcp/$HY_SERVER/8829) 2>/dev/null && break; sleep 0.2; done
# The receipt printer: CUPS's PDF queue "PDF", the default printer (cups-pdf writes ~/PDF, its Out setting
# in /etc/cups/cups-pdf.conf). CUPS is a system service: started when not running, and left running.
if [ -x /usr/sbin/cupsd ]; then
  lpstat -r 2>/dev/null | grep -q 'is running' || /usr/sbin/cupsd
  for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q 'is running' && break; sleep 0.2; done
  lpstat -p PDF >/dev/null 2>&1 || { lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null && lpadmin -d PDF; }
fi
