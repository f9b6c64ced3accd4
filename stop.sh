#!/usr/bin/env bash
# Stops what start.sh started (fastcgi-mono-server4 and nginx).
cd "$(dirname "$0")"
[ -f .run/nginx.pid ] && nginx -c "$(pwd)/.run/nginx.conf" -s stop 2>/dev/null
[ -f .run/mono.pid ] && kill "$(cat .run/mono.pid)" 2>/dev/null
rm -f .run/mono.pid
exit 0
