#!/bin/bash
# Builds the site, starts MariaDB and nginx, then serves the site through fastcgi-mono-server4 in the foreground.
set -e
cd "$(dirname "$0")"
dotnet build src/BillPayments.csproj
service mariadb start
mysql < src/Database/PG.sql
nginx -c "$PWD/src/Web/nginx.conf"
exec fastcgi-mono-server4 /applications=/:"$PWD/src/Web/Application/BillPayments" /socket=tcp:127.0.0.1:9000
