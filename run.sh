#!/bin/sh
# Starts the stand-in server on the ports src/Resources/ReefSettings names (8080, chat 8081) and runs the game
# twice on a fresh data folder (run/data): the first run signs up, the second logs in; each stops in the lobby.
cd "$(dirname "$0")" || exit 1
dotnet build Game.sln -v q -nologo || exit 1
rm -rf run/data
dotnet stubs/Server/bin/Debug/net10.0/Server.dll 8080 8081 &
server=$!
trap 'kill $server' EXIT
sleep 2
dotnet player/bin/Debug/net10.0/Player.dll run/data --until "02 lobby" --frames 20000 &&
dotnet player/bin/Debug/net10.0/Player.dll run/data --until "02 lobby" --frames 20000
