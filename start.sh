#!/usr/bin/env bash
# Starts the service as it runs here: the SQL Server and cloud server stand-ins on loopback, then PayTimeAndroService
# under mono-service, started through a link to mono-service.exe beside the program so that SQLCon.Mt and DBScript\ are
# found there. Data, stand-in logs and what the cloud stand-in received go to run/ (RUN=folder to choose another);
# EventLog.txt and ErrorLog.txt are written beside the program, in src/bin/Debug/net48/.
set -e
cd "$(dirname "$0")"
for project in src/PayTimeAndroService.csproj stubs/SqlServer/SqlServer.csproj stubs/CloudServer/CloudServer.csproj; do
  dotnet build -nologo -v q "$project"
done
BIN=src/bin/Debug/net48
RUN=$(realpath -m "${RUN:-run}")
SQLPORT=${SQLPORT:-14330}
mkdir -p "$RUN"
[ -f "$RUN/cloud-data.json" ] || cp stubs/CloudServer/cloud-data.json "$RUN/"
mono stubs/SqlServer/bin/Debug/net48/PayTimeSqlServer.exe "$SQLPORT" "$RUN/PayTime.db" > "$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"
mono stubs/CloudServer/bin/Debug/net48/PayTimeCloudServer.exe 8085 "$RUN/cloud-data.json" > "$RUN/cloudserver.log" 2>&1 &
echo $! > "$RUN/cloudserver.pid"
echo "Data Source=127.0.0.1,$SQLPORT;Initial Catalog=PayTime;User ID=sa;Password=PayTime" > "$BIN/SQLCon.Mt"
ln -sf /usr/lib/mono/4.5/mono-service.exe "$BIN/mono-service.exe"
rm -f "$RUN/service.lock"
sleep 2
MONO_IOMAP=all nohup mono "$BIN/mono-service.exe" -l:"$RUN/service.lock" -d:"$BIN" PayTimeAndroService.exe > "$RUN/service.log" 2>&1 &
sleep 2
echo "started: service pid $(cat "$RUN/service.lock" 2>/dev/null), stand-ins $(cat "$RUN/sqlserver.pid") $(cat "$RUN/cloudserver.pid")"
