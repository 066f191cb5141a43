#!/usr/bin/env bash
# Builds the app and serves it on http://127.0.0.1:8080: fastcgi-mono-server4 runs src on
# 127.0.0.1:9000 and nginx (nginx.conf) passes requests on to it. Run again, it restarts the
# app once the old one has stopped, and reloads nginx.
set -e
cd "$(dirname "$0")"
dotnet build src
while pkill -f "socket=tcp:127.0.0.1:9000"
do
    sleep 1
done
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > /tmp/productdashboard-fastcgi.log 2>&1 &
nginx -p "$PWD" -c "$PWD/nginx.conf" -s reload 2> /dev/null || nginx -p "$PWD" -c "$PWD/nginx.conf"
until (echo > /dev/tcp/127.0.0.1/9000) 2> /dev/null
do
    sleep 1
done
echo "Serving http://127.0.0.1:8080/"
