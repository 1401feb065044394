#!/usr/bin/env bash
# Ends the SQL Server stand-in and stops the PostgreSQL cluster that start-databases.sh started.
root="$(cd "$(dirname "$0")/.." && pwd)"
pidfile="$root/stubs/SqlServerStandIn/standin.pid"
if [ -f "$pidfile" ]; then
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
fi
read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$version" "$cluster" stop 2>/dev/null || true
