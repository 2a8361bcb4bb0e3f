#!/usr/bin/env bash
# Builds the site, starts it on a fresh database, runs the tests over HTTP and stops it again.
set -uo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
"$ROOT/scripts/start.sh" --fresh || { "$ROOT/scripts/stop.sh"; exit 1; }
dotnet test "$ROOT/tests/AssetMobileApplication.Tests.csproj" -nologo "$@"
rc=$?
"$ROOT/scripts/stop.sh"
exit $rc
