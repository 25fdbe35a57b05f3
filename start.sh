#!/usr/bin/env bash
# Installs what is missing, builds, and serves the site with fastcgi-mono-server4 behind nginx on
# 127.0.0.1:${PORT:-8080}. WEBROOT (default: src/) may point at a copy of the web root;
# --build-only stops after the build; DETACH=1 leaves the site running in the background.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-$((PORT + 1000))}
WEBROOT=${WEBROOT:-$here/src}
RUNDIR=${RUNDIR:-$here/.run}

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || [ ! -f /usr/lib/mono/4.5/Mono.Data.Sqlite.dll ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-fastcgi-server4 nginx-light mono-mcs \
    libmono-sqlite4.0-cil libmono-system-web-extensions4.0-cil libsqlite3-0
fi
[ "${SKIP_BUILD:-}" = 1 ] || dotnet build "$here/src/PELROLIN.csproj" -nologo -v q
[ "${1:-}" != --build-only ] || exit 0

mkdir -p "$RUNDIR"
cat > "$RUNDIR/nginx.conf" <<CONF
# Workers run as the caller, so they can write the request bodies they buffer under RUNDIR.
user $(id -un);
pid $RUNDIR/nginx.pid;
error_log $RUNDIR/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $RUNDIR/body;
  fastcgi_temp_path $RUNDIR/fastcgi;
  server {
    listen 127.0.0.1:$PORT;
    root $WEBROOT;
    location = / { rewrite ^ /Materials.aspx last; }
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$WEBROOT" /socket=tcp:127.0.0.1:$FASTCGI_PORT >"$RUNDIR/mono.log" 2>&1 &
echo $! > "$RUNDIR/mono.pid"
nginx -c "$RUNDIR/nginx.conf"
echo "Serving $WEBROOT at http://127.0.0.1:$PORT/"
if [ "${DETACH:-}" != 1 ]; then
  trap 'kill $(cat "$RUNDIR/mono.pid") 2>/dev/null; nginx -c "$RUNDIR/nginx.conf" -s stop 2>/dev/null' EXIT INT TERM
  wait "$(cat "$RUNDIR/mono.pid")"
fi
