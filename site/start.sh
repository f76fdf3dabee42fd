#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:8080/: the database stand-in, Mono's ASP.NET host and nginx.
set -e
cd "$(dirname "$0")"
bash ../stubs/mariadb.sh
dotnet build Site.csproj
fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9000 &
exec nginx -p "$PWD" -c nginx.conf
