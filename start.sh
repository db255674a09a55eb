#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1 and the player (first scene: the argument, else Launch); the player reads
# commands from standard input. Both stop when the player stops. PORT sets the server's port; ARTIFACTS builds into
# another folder.
set -euo pipefail
cd "$(dirname "$0")"
port="${PORT:-5080}"
if [ -n "${ARTIFACTS:-}" ]; then
  dotnet build Game.sln -v q -nologo --artifacts-path "$ARTIFACTS" > /dev/null
  bin() { echo "$ARTIFACTS/bin/$1/debug/$1.dll"; }
else
  dotnet build Game.sln -v q -nologo > /dev/null
  bin() { find . -path "*/bin/Debug/net10.0/$1.dll" | head -1; }
fi
# The server's users, copies and orders live in the player's data folder: one data folder is one world.
data="${UNITY_DATA_DIR:-PlayerData}"
mkdir -p "$data"
dotnet "$(bin Server)" "$port" "$data/server-state.json" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export SOLLEVEL_SERVER="http://127.0.0.1:$port/tcs/"
sleep 1
dotnet "$(bin Player)" "$@"
