#!/usr/bin/env bash
# Builds the library, makes the database from the schema when it is missing, and serves src/ on
# 127.0.0.1:$PORT (default 8080) with fastcgi-mono-server4 behind nginx. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
PORT="${PORT:-8080}"
dotnet build Jalsano -nologo -v q
[ -f src/App_Data/Jalsano.db ] || sqlite3 src/App_Data/Jalsano.db < src/App_Data/Schema.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
master_process off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/src;
        index e-returnAcknowledgementNumberF15GH.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$run/fastcgi.sock;
        }
    }
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=unix /filename="$run/fastcgi.sock" &
fastcgi=$!
nginx -c "$run/nginx.conf" -p "$run" &
web=$!
trap 'kill $web $fastcgi 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$PORT/e-returnAcknowledgementNumberF15GH.aspx (Ctrl-C stops)"
wait -n
