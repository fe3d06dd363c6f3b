#!/usr/bin/env bash
# Builds the site and serves it at http://127.0.0.1:8080/ (nginx + Mono's FastCGI server, loopback only).
#   bash run.sh        serves the site until stopped (Ctrl-C)
#   bash run.sh test   serves it, runs the tests against it, then stops it
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/GardeRix.csproj
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
fastcgi=$!
nginx -p "$PWD/" -c nginx.conf &
web=$!
trap 'kill $web $fastcgi' EXIT
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 2; done
if [ "${1:-}" = test ]; then dotnet test tests; else echo "Serving http://127.0.0.1:8080/"; wait; fi
