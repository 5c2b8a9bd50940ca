#!/usr/bin/env bash
# Builds, starts the trip server stand-in on 127.0.0.1 in the background, then the app on $DISPLAY.
set -e
cd "$(dirname "$0")"
dotnet build MatrixMobile.sln -nologo -v q
export MONO_IOMAP=all
app=Elsazo.CF.MatrixMobile/bin/Debug/net48/MatrixMobile.exe
if [ ! -f "$app" ]; then echo "MatrixMobile.exe is not built"; exit 1; fi
server=stubs/MatrixServer/bin/Debug/net48/MatrixServer.exe
if [ -f "$server" ]; then
  (cd "$(dirname "$server")" && mono MatrixServer.exe "${MATRIX_SERVER_PORT:-8089}" >> matrixserver.log 2>&1 &)
  sleep 1
fi
cd "$(dirname "$app")" && exec mono MatrixMobile.exe
