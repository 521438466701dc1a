# Sourced by the scripts: the locale and paths the program runs with under Mono.
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
export LANG=zh_CN.GBK LC_ALL=zh_CN.GBK MONO_IOMAP=all
export HY_SERVER=${HY_SERVER:-127.0.0.1}
export PATH="$root/stubs/bin:$PATH"
