#!/usr/bin/env bash
# Starts the salon's web API stand-in on 127.0.0.1:5080, then the app on the stand-in phone (commands on stdin).
set -e
cd "$(dirname "$0")"
dotnet build stubs/Phone/Launcher -v q -nologo >/dev/null
dotnet build stubs/BackendServer -v q -nologo >/dev/null
dotnet stubs/BackendServer/bin/Debug/net10.0/BackendServer.dll --urls http://127.0.0.1:5080 > backend.log 2>&1 &
backend=$!
trap 'kill $backend 2>/dev/null' EXIT
for i in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:5080/ && break; sleep 0.2; done
dotnet stubs/Phone/Launcher/bin/Debug/net10.0/Launcher.dll "$@"
