#!/usr/bin/env bash
# Builds and starts RENTERO on 127.0.0.1: the SQL Server stand-in, the FastCGI server for the web root, nginx.
# Ports and folders may be changed through WEB_PORT, FCGI_PORT, SQL_PORT, SITE and RUN_DIR (the tests do).
set -e
cd "$(dirname "$0")"
WEB_PORT=${WEB_PORT:-8080}; FCGI_PORT=${FCGI_PORT:-9000}; SQL_PORT=${SQL_PORT:-14330}
SITE=$(realpath "${SITE:-007_BRADAVANRENTEROManagerUI/src}"); RUN=$(realpath -m "${RUN_DIR:-run}")
[ -n "$NO_BUILD" ] || dotnet build BRADAVAN.sln -v q -nologo
rm -rf "$RUN"; mkdir -p "$RUN"
export MONO_MANAGED_WATCHER=disabled
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port $SQL_PORT --data "$RUN/sql" --db RENTERO=006_BRADAVANRENTEROManager/sql/RENTERO.sql --db SLK=stubs/SqlServer/SLK.sql,006_BRADAVANRENTEROManager/sql/SLK.sql >"$RUN/sql.log" 2>&1 &
until grep -q listening "$RUN/sql.log"; do kill -0 $! || exit 1; sleep 0.2; done
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT >"$RUN/fastcgi.log" 2>&1 &
sed -e "s|__RUN__|$RUN|g; s|__SITE__|$SITE|g; s|__WEB_PORT__|$WEB_PORT|g; s|__FCGI_PORT__|$FCGI_PORT|g" nginx/rentero.conf >"$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" -p "$RUN" &
echo "RENTERO: http://127.0.0.1:$WEB_PORT/"
wait
