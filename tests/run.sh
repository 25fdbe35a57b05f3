#!/usr/bin/env bash
# Builds, starts the site on a fresh copy of the web root (new database, no uploads) on a free
# local port, runs the tests against it and stops the site.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
bash "$here/start.sh" --build-only
work=$(mktemp -d)
mkdir "$work/site"
(cd "$here/src" && tar --exclude=./obj --exclude='./App_Data/*.db' --exclude=./CUSTOMERS_FILES \
  --exclude=./MATERIALS_INCOME_FILES -cf - .) | tar -C "$work/site" -xf -
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
export PORT=$(free_port) FASTCGI_PORT=$(free_port) WEBROOT="$work/site" RUNDIR="$work/run"
stop() {
  kill "$(cat "$RUNDIR/mono.pid")" 2>/dev/null || true
  nginx -c "$RUNDIR/nginx.conf" -s stop 2>/dev/null || true
  sleep 1
  rm -rf "$work"
}
trap stop EXIT
DETACH=1 SKIP_BUILD=1 bash "$here/start.sh"
for _ in $(seq 60); do
  curl -sf -o /dev/null "http://127.0.0.1:$PORT/" && break
  sleep 1
done
export SITE_URL="http://127.0.0.1:$PORT" SITE_ROOT="$WEBROOT"
# The fresh-site test runs first, before any other test has written to the database.
dotnet test "$here/tests/PELROLIN.Tests.csproj" -nologo --filter "FullyQualifiedName~FreshSiteTests"
dotnet test "$here/tests/PELROLIN.Tests.csproj" -nologo --no-build --filter "FullyQualifiedName!~FreshSiteTests" "$@"
