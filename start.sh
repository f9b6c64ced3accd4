#!/usr/bin/env bash
# Starts the service on 127.0.0.1:$PORT (default 8080): builds, starts PostgreSQL 15, creates the
# role, the database and the schema when missing, then fastcgi-mono-server4 and nginx.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
RUN=$ROOT/.run
mkdir -p "$RUN/body"
./stop.sh

dotnet build src/BridaRia.csproj -nologo -v q

pg_lsclusters -h | grep -q '^15 *main' || pg_createcluster 15 main
pg_ctlcluster 15 main start > /dev/null 2>&1 || true
psql_admin() { su postgres -c "psql -tAc \"$1\""; }
[ "$(psql_admin "select 1 from pg_roles where rolname = 'bridaria'")" = 1 ] ||
    psql_admin "create role bridaria login password 'bridaria'"
[ "$(psql_admin "select 1 from pg_database where datname = 'bridaria'")" = 1 ] ||
    psql_admin "create database bridaria owner bridaria"
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=bridaria psql -h localhost -U bridaria -d bridaria -q -v ON_ERROR_STOP=1 -f db/schema.sql

(cd "$RUN" && exec nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FASTCGI_PORT \
    > "$RUN/mono.log" 2>&1) &
echo $! > "$RUN/mono.pid"
sed -e "s|@RUN@|$RUN|g; s|@ROOT@|$ROOT|g; s|@PORT@|$PORT|g; s|@FASTCGI_PORT@|$FASTCGI_PORT|g" nginx.conf > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf"

for i in $(seq 120); do
    curl -sf "http://127.0.0.1:$PORT/api/default" > /dev/null && { echo "serving on http://127.0.0.1:$PORT"; exit 0; }
    sleep 1
done
echo "the service did not answer; see $RUN/mono.log" >&2
exit 1
