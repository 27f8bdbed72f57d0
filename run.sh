#!/bin/sh
# ./run.sh test: builds and runs the tests. ./run.sh start: serves the site on http://127.0.0.1:8080
set -e
cd "$(dirname "$0")"
service postgresql start
su postgres -c "psql -qc \"ALTER USER postgres PASSWORD 'postgres'\""
su postgres -c "createdb northwind" && su postgres -c "psql -q northwind" < northwind.sql || true
if [ "$1" = test ]; then
  dotnet build -nologo -v q tests
  exec mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe tests/bin/Debug/net48/Tests.dll
fi
dotnet build -nologo -v q
nginx -s stop 2>/dev/null || true
nginx -p "$PWD" -c nginx.conf
exec fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000
