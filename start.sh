#!/usr/bin/env bash
# Starts GroceryStore on this machine: the SQL Server stand-in, the mail and payment gateway stand-ins,
# fastcgi-mono-server4 with the application / at src/, and nginx in front of it on port 80.
#   bash start.sh        install what is missing, build, start (does nothing more if it already runs)
#   bash start.sh stop   stop everything it started
set -eu
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
stop() {
  [ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null || true
  for p in "$run"/*.pid; do [ -f "$p" ] && { kill "$(cat "$p")" 2>/dev/null || true; }; rm -f "$p"; done
  pkill -f "fastcgi-mono-server4.exe /applications=/:$root/src" 2>/dev/null || true
  return 0
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
if [ -f "$run/nginx.pid" ] && kill -0 "$(cat "$run/nginx.pid")" 2>/dev/null; then echo "GroceryStore runs at http://www.Solrelix.com/ (http://127.0.0.1/)"; exit 0; fi
stop; mkdir -p "$run" "$root/src/App_Data/Mail"

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v mcs >/dev/null \
   || ! dpkg -s ca-certificates-mono >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel mono-fastcgi-server4 nginx-light ca-certificates-mono openssl >/dev/null
fi

# The outside hosts the code names are pointed at this machine, with certificates from a local CA that Mono trusts
# (kept for the machine, not the clone, and named anew: Mono's store keeps the first CA of a name).
ca=/var/lib/grocerystore-ca
grep -q "smtp.gmail.com" /etc/hosts || echo "127.0.0.1 smtp.gmail.com payment.atomtech.in www.Solrelix.com www.solrelix.com" >> /etc/hosts
if [ ! -f "$ca/cert.pem" ]; then
  mkdir -p "$ca"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=GroceryStore local CA $(date +%s)" -keyout "$ca/ca.key" -out "$ca/ca.pem" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=smtp.gmail.com" -keyout "$ca/key.pem" -out "$ca/cert.csr" 2>/dev/null
  printf 'subjectAltName=DNS:smtp.gmail.com,DNS:payment.atomtech.in\nextendedKeyUsage=serverAuth\n' > "$ca/cert.ext"
  openssl x509 -req -in "$ca/cert.csr" -CA "$ca/ca.pem" -CAkey "$ca/ca.key" -CAcreateserial -days 3650 -extfile "$ca/cert.ext" -out "$ca/cert.pem" 2>/dev/null
  cp "$ca/ca.pem" /usr/local/share/ca-certificates/grocerystore-local-ca.crt
  update-ca-certificates >/dev/null 2>&1
fi

dotnet build "$root/src/GroceryStore.csproj" -nologo -v q -clp:ErrorsOnly
for s in SqlServer MailServer PaymentGateway; do dotnet build "$root/stubs/$s/$s.csproj" -nologo -v q -clp:ErrorsOnly -o "$run/$s"; done

start() { local name=$1; shift; nohup "$@" > "$run/$name.log" 2>&1 & echo $! > "$run/$name.pid"; }
start sqlserver dotnet "$run/SqlServer/SqlServer.dll" 14330 "$root/src/App_Data/GroceryStore.sql" "$root/src/App_Data/GroceryStore.db"
start mail dotnet "$run/MailServer/MailServer.dll" 587 "$ca/cert.pem" "$ca/key.pem" "$root/src/App_Data/Mail"
start gateway dotnet "$run/PaymentGateway/PaymentGateway.dll" 443 "$ca/cert.pem" "$ca/key.pem"
# Mono has no OleDb: the Excel imports' failing OleDbConnection must not take the whole server down with it.
sed 's#</configuration>#<runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime></configuration>#' /etc/mono/config > "$run/mono.config"
start fastcgi env MONO_OPTIONS="--config $run/mono.config" fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 /printlog=false
sed "s#@RUN@#$run#g" > "$run/nginx.conf" <<'CONF'
worker_processes 1;
pid @RUN@/nginx.pid;
error_log @RUN@/nginx-error.log;
events { worker_connections 256; }
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path @RUN@/tmp-body; fastcgi_temp_path @RUN@/tmp-fastcgi;
  proxy_temp_path @RUN@/tmp-proxy; uwsgi_temp_path @RUN@/tmp-uwsgi; scgi_temp_path @RUN@/tmp-scgi;
  server {
    listen 80;
    location = / { rewrite ^ /Default.aspx last; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
for i in $(seq 1 60); do curl -sf -o /dev/null http://127.0.0.1/Error.aspx && break; sleep 1; done
for port in 443 587; do for i in $(seq 1 60); do (: < /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 1; done; done
echo "GroceryStore runs at http://www.Solrelix.com/ (http://127.0.0.1/)"
