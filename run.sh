#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:$PORT (default 8080): Debian's ASP.NET FastCGI
# server behind nginx. The database (WELRIRIX_DATABASE, else the Database setting of web/Web.config)
# is created from web/App_Data/schema.sql and seed.sql when missing, as the site starts. Ctrl-C
# stops both servers.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=$((PORT + 1000))
RUN="$PWD/.run/$PORT"
[ -n "$SKIP_BUILD" ] || dotnet build src/Welririx.csproj -nologo -v q
mkdir -p "$RUN"
sed -e "s#@PORT@#$PORT#; s#@FCGI@#$FCGI_PORT#; s#@ROOT@#$PWD/web#; s#@RUN@#$RUN#g" nginx.conf > "$RUN/nginx.conf"
fastcgi-mono-server4 /applications=/:"$PWD/web/" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null' EXIT
trap 'exit 0' INT TERM
for i in $(seq 120); do
	(exec 3<>/dev/tcp/127.0.0.1/$PORT && printf 'GET /Default.aspx HTTP/1.0\r\n\r\n' >&3 && grep -q " 200 " <&3) 2>/dev/null && break
	sleep 1
done
echo "Parcels: http://127.0.0.1:$PORT/Default.aspx"
wait
