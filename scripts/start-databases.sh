#!/usr/bin/env bash
# Starts the machine's PostgreSQL cluster, creates GlobeRSU and UniversalRSU from sql/ (from
# scratch on each run) and starts the SQL Server stand-in of stubs/ in the background.
# An optional folder argument holds data to load: DB/N-Table.csv, loaded in the order of N.
# Settings: SQLSTANDIN_PORT (default 14330). Stop it all with scripts/stop-databases.sh.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
port="${SQLSTANDIN_PORT:-14330}"
data="${1:-}"
pidfile="$root/stubs/SqlServerStandIn/standin.pid"
if [ -f "$pidfile" ]; then
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
fi
role=fuelfunctions

if ! command -v pg_lsclusters >/dev/null 2>&1; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql
fi
read -r version cluster pgport status _ < <(pg_lsclusters -h | head -n 1)
if [ "$status" != "online" ]; then
    pg_ctlcluster "$version" "$cluster" start
fi

as_postgres() { su postgres -c "psql -X -q -v ON_ERROR_STOP=1 -p $pgport $*"; }
as_postgres "-c \"DROP DATABASE IF EXISTS \\\"GlobeRSU\\\" WITH (FORCE)\""
as_postgres "-c \"DROP DATABASE IF EXISTS \\\"UniversalRSU\\\" WITH (FORCE)\""
as_postgres "-c \"DROP ROLE IF EXISTS $role\""
as_postgres "-c \"CREATE ROLE $role LOGIN PASSWORD '$role'\""
for db in GlobeRSU UniversalRSU; do
    as_postgres "-c \"CREATE DATABASE \\\"$db\\\" OWNER $role\""
    PGPASSWORD=$role psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$pgport" -U $role -d "$db" -f "$root/sql/$db.sql"
    if [ -n "$data" ] && [ -d "$data/$db" ]; then
        for csv in $(ls "$data/$db"/*.csv | sort -V); do
            table=$(basename "$csv" .csv); table=${table#*-}
            PGPASSWORD=$role psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$pgport" -U $role -d "$db" \
                -c "\\copy dbo.\"$table\" ($(head -n 1 "$csv" | sed 's/\([^,]*\)/"\1"/g')) FROM '$csv' CSV HEADER"
        done
    fi
done

dotnet build "$root/stubs/SqlServerStandIn" -c Release -nologo -v q
export SQLSTANDIN_PG="Host=127.0.0.1;Port=$pgport;Username=$role;Password=$role"
nohup dotnet "$root/stubs/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll" "$port" \
    > "$root/stubs/SqlServerStandIn/standin.log" 2>&1 &
echo $! > "$pidfile"
for _ in $(seq 1 50); do
    if grep -q listening "$root/stubs/SqlServerStandIn/standin.log" 2>/dev/null; then
        echo "SQL Server stand-in on 127.0.0.1:$port, PostgreSQL $version/$cluster on port $pgport"
        exit 0
    fi
    sleep 0.2
done
cat "$root/stubs/SqlServerStandIn/standin.log"
exit 1
