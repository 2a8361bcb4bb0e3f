#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:8080/frmLogin.aspx: installs what is missing, builds,
# starts MariaDB (127.0.0.1:3306, data in run/mysql), loads src/Database, starts the SMTP
# stand-in, fastcgi-mono-server4 and nginx. With --fresh the database is made anew.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/run"
mkdir -p "$RUN"

need=()
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server python3-aiosmtpd ca-certificates-mono openssl curl; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

dotnet build "$ROOT/src/AssetMobileApplication.csproj" -nologo -v q

"$ROOT/scripts/stop.sh" >/dev/null 2>&1 || true

# The site's folders, reached from Web.config through /srv/assetmobile.
mkdir -p /srv
ln -sfn "$ROOT/src" /srv/assetmobile
for d in Documents PDF Templates Upload DCEntry DCPrint Disposal HandOver AssetImages; do
  mkdir -p "$ROOT/src/Files/$d"
done

# MariaDB standing in for SQL Server.
cat > "$RUN/my.cnf" <<CNF
[mysqld]
datadir=$RUN/mysql
socket=$RUN/mysqld.sock
pid-file=$RUN/mysqld.pid
bind-address=127.0.0.1
port=3306
user=root
lower_case_table_names=1
sql_mode=NO_ENGINE_SUBSTITUTION
log_bin_trust_function_creators=1
character-set-server=utf8mb4
collation-server=utf8mb4_general_ci
skip-log-bin
log-error=$RUN/mysqld.log
[client]
socket=$RUN/mysqld.sock
user=root
CNF
fresh=0
[ "${1:-}" = "--fresh" ] && fresh=1
if [ $fresh = 1 ] || [ ! -d "$RUN/mysql/mysql" ]; then
  rm -rf "$RUN/mysql"
  mariadb-install-db --defaults-file="$RUN/my.cnf" --auth-root-authentication-method=socket >/dev/null
  fresh=1
fi
mariadbd --defaults-file="$RUN/my.cnf" >/dev/null 2>&1 &
for i in $(seq 1 60); do
  mariadb --defaults-file="$RUN/my.cnf" -e "select 1" >/dev/null 2>&1 && break
  sleep 1
done
SQL="mariadb --defaults-file=$RUN/my.cnf"
if [ $fresh = 1 ]; then
  $SQL -e "DROP DATABASE IF EXISTS assetdb; DROP DATABASE IF EXISTS dbo;"
fi
$SQL -e "CREATE DATABASE IF NOT EXISTS assetdb; CREATE DATABASE IF NOT EXISTS dbo;
  CREATE USER IF NOT EXISTS 'assetapp'@'127.0.0.1' IDENTIFIED BY 'AssetApp#2026';
  CREATE USER IF NOT EXISTS 'assetapp'@'localhost' IDENTIFIED BY 'AssetApp#2026';
  GRANT ALL ON assetdb.* TO 'assetapp'@'127.0.0.1'; GRANT ALL ON dbo.* TO 'assetapp'@'127.0.0.1';
  GRANT ALL ON assetdb.* TO 'assetapp'@'localhost'; GRANT ALL ON dbo.* TO 'assetapp'@'localhost';"
for f in "$ROOT"/src/Database/*.sql; do
  $SQL assetdb < "$f" || { echo "loading $f failed" >&2; exit 1; }
done

# SMTP stand-in (stubs/smtp), when present.
if [ -f "$ROOT/stubs/smtp/start.sh" ]; then
  bash "$ROOT/stubs/smtp/start.sh" "$RUN"
fi

cat > "$RUN/nginx.conf" <<NGX
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log $RUN/nginx-access.log;
  client_max_body_size 50m;
  client_body_temp_path $RUN/nginx-body;
  fastcgi_temp_path $RUN/nginx-fastcgi;
  proxy_temp_path $RUN/nginx-proxy;
  uwsgi_temp_path $RUN/nginx-uwsgi;
  scgi_temp_path $RUN/nginx-scgi;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    index frmLogin.aspx;
    location / {
      fastcgi_split_path_info ^(.+?\.aspx)(/.*)\$;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO \$fastcgi_path_info;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
NGX
nginx -c "$RUN/nginx.conf"

# fastcgi-mono-server4 behind nginx; it answers once the site has compiled.
bash "$ROOT/scripts/restart-web.sh"

code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/frmLogin.aspx || true)
echo "site: http://127.0.0.1:8080/frmLogin.aspx (HTTP $code)"
