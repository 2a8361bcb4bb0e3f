#!/usr/bin/env bash
# Stops what scripts/start.sh started.
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/run"
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null
[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
pkill -f "fastcgi-mono-server4.*$ROOT/src" 2>/dev/null
[ -f "$RUN/smtp.pid" ] && kill "$(cat "$RUN/smtp.pid")" 2>/dev/null
if [ -f "$RUN/mysqld.pid" ]; then
  kill "$(cat "$RUN/mysqld.pid")" 2>/dev/null
  for i in $(seq 1 30); do [ -f "$RUN/mysqld.pid" ] || break; sleep 1; done
fi
rm -f "$RUN"/*.pid
true
