#!/usr/bin/env bash
# Starts PostgreSQL with the schemas and the example's sample data, starts the SQL Server
# stand-in, and runs the example for truck 101 of the login dispatcher on 2026-12-01.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
bash "$root/scripts/start-databases.sh" "$root/examples/FuelFunctions.Example/sample"
dotnet build "$root/examples/FuelFunctions.Example" -nologo -v q
mono "$root/examples/FuelFunctions.Example/bin/Debug/net48/FuelFunctions.Example.exe" 101 dispatcher 2026-12-01 2026-12-02
