#!/bin/sh
# ./run.sh serves the site on http://127.0.0.1:8080; ./run.sh test runs the tests against it.
set -e
cd "$(dirname "$0")"
service postgresql start
su postgres -c "psql -qc \"ALTER USER postgres PASSWORD 'postgres'\""
su postgres -c "createdb northwind" && su postgres -c "psql -q northwind" < northwind.sql || true
dotnet build -nologo -v q -clp:ErrorsOnly ${1:+tests}
nginx -p "$PWD" -c nginx.conf & site=$!
fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 &
trap "kill $site $!" EXIT
[ "$1" = test ] || wait
until curl -sf 127.0.0.1:8080 >/dev/null; do sleep 1; done
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe tests/bin/Debug/net48/Tests.dll
