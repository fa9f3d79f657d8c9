#!/usr/bin/env bash
# The start: builds the game, starts the score server stand-in on a free loopback port, runs the
# example (the host) with WWW_BASE_URL pointing at it, and stops the server by its process id.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/ScoreServer -nologo -v q
dotnet build example -nologo -v q

free_port() {
  local port
  while true; do
    port=$((20000 + RANDOM % 20000))
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null || { echo "$port"; return; }
  done
}
PORT=$(free_port)
dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll "$PORT" > /dev/null &
SERVER=$!
trap 'kill "$SERVER"' EXIT
for _ in $(seq 100); do
  (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break
  sleep 0.1
done

WWW_BASE_URL="http://127.0.0.1:$PORT" dotnet example/bin/Debug/net10.0/Example.dll
