#!/usr/bin/env bash
# Builds and starts the service, runs the tests against it, then stops what it started.
cd "$(dirname "$0")"
./start.sh || { ./stop.sh; exit 1; }
dotnet test tests/BridaRia.Tests.csproj --logger "console;verbosity=normal"
rc=$?
./stop.sh
exit $rc
