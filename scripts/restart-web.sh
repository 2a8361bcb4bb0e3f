#!/usr/bin/env bash
# Restarts only fastcgi-mono-server4 (the database and nginx keep running), e.g. after a
# procedure's parameter list changed.
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/run"
[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
pkill -f "fastcgi-mono-server4.*$ROOT/src" 2>/dev/null
sleep 1
export MONO_IOMAP=all
# Mono's OleDbConnection (not implemented there) throws from its finalizer, which would end the
# server; the legacy policy keeps a finalizer's exception from ending the process.
sed 's#</configuration>#<runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime></configuration>#' /etc/mono/config > "$RUN/mono-config"
export MONO_OPTIONS="--config $RUN/mono-config"
cd "$ROOT/src"
nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 \
  /logfile="$RUN/fastcgi.log" /printlog=false > "$RUN/fastcgi.out" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
for i in $(seq 1 60); do
  [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/frmLogin.aspx)" = "200" ] && break
  sleep 2
done
