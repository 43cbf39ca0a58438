#!/usr/bin/env bash
# 建置網站，準備 NEWPMS 資料庫，並在 http://localhost:8080/login.aspx 提供網站
set -e
cd "$(dirname "$0")"
dotnet build src/WebSite -v q -nologo -clp:ErrorsOnly
service postgresql start
psql() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
psql -c "SELECT 1 FROM pg_database WHERE datname = 'NEWPMS'" | grep -q 1 || psql < src/dblib/NEWPMS.sql
pgrep -f fastcgi-mono-server4 > /dev/null || setsid fastcgi-mono-server4 /applications=/:"$PWD/src/WebSite" /socket=tcp:127.0.0.1:9000 > /tmp/newpms-fastcgi.log 2>&1 < /dev/null &
pgrep -x nginx > /dev/null || nginx -c "$PWD/nginx.conf"
curl -sf --retry 30 --retry-connrefused --retry-delay 1 http://localhost:8080/login.aspx > /dev/null
