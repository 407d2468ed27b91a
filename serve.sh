#!/usr/bin/env bash
# Builds and serves the screen: lays out the site in site/ (web.config, bin/, App_Data/ixlelin.db made from
# src/Ixlelin.sql when it is not there yet), starts fastcgi-mono-server4 on 127.0.0.1:9000 and nginx on
# 127.0.0.1:8080, and keeps both running until stopped (Ctrl-C, or kill this script's process).
set -euo pipefail
cd "$(dirname "$0")"
SITE="$PWD/site"

dotnet build src/Ixlelin.csproj -c Release -o "$SITE/bin"
cp src/web.config "$SITE/web.config"
mkdir -p "$SITE/App_Data" "$SITE/tmp"
if [ ! -f "$SITE/App_Data/ixlelin.db" ]; then
    sqlite3 "$SITE/App_Data/ixlelin.db" < src/Ixlelin.sql > /dev/null
fi

fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:9000 --printlog &
FASTCGI=$!
nginx -p "$SITE/" -c "$PWD/nginx.conf" &
NGINX=$!
trap 'kill $FASTCGI $NGINX 2> /dev/null; wait' EXIT INT TERM
echo "Serving http://127.0.0.1:8080/UID02128A.aspx?ZZLiveBlock=LB-ADMIN (Ctrl-C stops)"
wait -n
