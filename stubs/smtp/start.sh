#!/usr/bin/env bash
# Starts the SMTP stand-in (stubs/smtp/smtp_server.py) for scripts/start.sh. Its certificate is
# made for the host name Web.config's mail keys use and added to the system's trusted
# certificates, which ca-certificates-mono copies into Mono's store.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
RUN="$1"
host=$(/usr/bin/python3 -c "import sys,xml.etree.ElementTree as E; print({e.get('key'):e.get('value') for e in E.parse(sys.argv[1]).getroot().iter('add') if e.get('key')}['Host'])" "$ROOT/src/Web.config")
if [ ! -f "$RUN/smtp.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=$host" -addext "subjectAltName=DNS:$host" \
    -keyout "$RUN/smtp.key" -out "$RUN/smtp.crt" 2>/dev/null
fi
if ! cmp -s "$RUN/smtp.crt" /usr/local/share/ca-certificates/assetmobile-smtp.crt; then
  cp "$RUN/smtp.crt" /usr/local/share/ca-certificates/assetmobile-smtp.crt
  # Mono keeps one file a subject hash and does not replace it: drop an older certificate's.
  rm -f "/usr/share/.mono/new-certs/Trust/$(openssl x509 -in "$RUN/smtp.crt" -noout -subject_hash).0"
  update-ca-certificates >/dev/null 2>&1
fi
mkdir -p "$RUN/mail"
nohup /usr/bin/python3 "$HERE/smtp_server.py" "$ROOT/src/Web.config" "$RUN/smtp.crt" "$RUN/smtp.key" "$RUN/mail" > "$RUN/smtp.log" 2>&1 &
echo $! > "$RUN/smtp.pid"
sleep 1
