#!/bin/bash
# Builds and starts the whole program: the SQL Server stand-in, fastcgi-mono-server4 and nginx,
# all on 127.0.0.1. Ctrl+C (or SIGTERM) stops all three.
#   bash start.sh [--port 8080] [--db oe.db] [--demo]
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=8080
DB=oe.db
DEMO=()
while [ $# -gt 0 ]; do
    case "$1" in
        --port) PORT=$2; shift 2 ;;
        --db) DB=$2; shift 2 ;;
        --demo) DEMO=(--demo db/demo.sql); shift ;;
        *) echo "usage: bash start.sh [--port N] [--db FILE] [--demo]" >&2; exit 2 ;;
    esac
done
DB_PORT=14330
FCGI_PORT=$((PORT + 1000))

dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q >&2
dotnet build site/Site.csproj -nologo -v q >&2

RUN=$(mktemp -d)
pids=()
stop() {
    kill "${pids[@]}" 2>/dev/null || true
    wait 2>/dev/null || true
    rm -rf "$RUN"
}
trap stop EXIT
trap 'exit 0' INT TERM

dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port $DB_PORT --db "$DB" --password sqlpass --init db "${DEMO[@]}" > "$RUN/sqlserver.log" 2>&1 &
pids+=($!)
fastcgi-mono-server4 --socket=tcp:127.0.0.1:$FCGI_PORT --applications=/:"$ROOT/site" > "$RUN/fastcgi.log" 2>&1 &
pids+=($!)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
worker_processes 1;
error_log $RUN/error.log;
pid $RUN/nginx.pid;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        charset utf-8;
        root $ROOT/site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
nginx -p "$RUN" -c "$RUN/nginx.conf" 2> "$RUN/nginx.log" &
pids+=($!)

URL="http://127.0.0.1:$PORT/OE/login/SysLogin.aspx"
for i in $(seq 1 120); do
    if curl -s -o /dev/null -m 60 "$URL"; then
        echo "Open $URL (Ctrl+C stops the program)"
        wait
        exit 0
    fi
    sleep 1
done
echo "the site did not start; logs:" >&2
cat "$RUN"/*.log >&2
exit 1
