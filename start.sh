#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1 and the player (first scene: the argument, else Launch); the player reads
# commands from standard input. Both stop when the player stops.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo > /dev/null
port="${PORT:-5080}"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$port" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export SOLLEVEL_SERVER="http://127.0.0.1:$port/tcs/"
sleep 1
dotnet Player/bin/Debug/net10.0/Player.dll "$@"
