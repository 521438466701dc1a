#!/usr/bin/env bash
# Starts the program under Xvfb (or on $DISPLAY when one is set) with its stand-ins, from a folder
# holding config.ini (default: run/ at the top of the checkout; made with a config.ini on first use).
set -e
source "$(dirname "${BASH_SOURCE[0]}")/env.sh"
bash "$root/scripts/install.sh"
cd "$root"
dotnet build -v q --nologo 会员管理系统.slnx
dotnet build -v q --nologo stubs/SqlServer
folder=$(mkdir -p "${1:-$root/run}" && cd "${1:-$root/run}" && pwd)
out="$root/src/bin/Debug/net48"
cp -r "$out"/. "$root/stubs/bin/update.exe" "$folder"/
h=$HY_SERVER
[ -f "$folder/config.ini" ] || printf '[server]\nserverip=%s\n[message]\nmessage_url=http://%s:8831/\n[update]\nurl=http://%s:8830/update/updlist.xml\n[mail]\nsmtp_host=%s\nsmtp_port=2525\n[remote]\nremote_path=%s\n[feedback]\nfeedback_mail=feedback@localhost\n' $h $h $h $h "$root/stubs/bin/remote-assist" > "$folder/config.ini"
trap 'bash "$root/scripts/standins.sh" stop "$folder/standins"' EXIT
bash scripts/standins.sh start "$folder/standins"
export LD_LIBRARY_PATH="$folder"
cd "$folder"
if [ -n "$DISPLAY" ]; then mono 会员管理系统.exe; else xvfb-run -a -s "-screen 0 1280x1024x24" mono 会员管理系统.exe; fi
