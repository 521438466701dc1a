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
cp -r "$out"/. "$folder"/
[ -f "$folder/config.ini" ] || printf '[server]\nserverip=%s\n[message]\nmessage_url=http://%s:8831/\n' "$HY_SERVER" "$HY_SERVER" > "$folder/config.ini"
trap 'bash "$root/scripts/standins.sh" stop "$folder/standins"' EXIT
bash scripts/standins.sh start "$folder/standins"
export LD_LIBRARY_PATH="$folder"
cd "$folder"
if [ -n "$DISPLAY" ]; then mono 会员管理系统.exe; else xvfb-run -a -s "-screen 0 1280x1024x24" mono 会员管理系统.exe; fi
