#!/usr/bin/env bash
# Starts the game server stand-in on 127.0.0.1:5080, then the start example against it.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build -v q -nologo stubs/GameServer/GameServer.csproj >/dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 5080 1.0a &
server=$!
trap 'kill $server' EXIT
sleep 1
GAME_SERVER_ADDRESS=127.0.0.1:5080 dotnet run --project example
