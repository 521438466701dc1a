#!/usr/bin/env bash
# Installs what the build, the tests and the program need on Debian (run as root).
set -e
pkgs="mono-devel libmono-i18n-cjk4.0-cil xvfb xauth fonts-wqy-microhei locales make gcc python3 imagemagick xdotool cups printer-driver-cups-pdf x11-apps sqlite3"
missing=$(for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
if ! locale -a | grep -qi '^zh_CN.gbk$'; then
  grep -q '^zh_CN.GBK GBK' /etc/locale.gen || echo 'zh_CN.GBK GBK' >> /etc/locale.gen
  locale-gen >/dev/null
fi
