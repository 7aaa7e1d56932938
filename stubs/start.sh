#!/usr/bin/env bash
# Part of the device stand-in (see README): builds the program, the stand-in and the LD_PRELOAD
# library, starts the stand-in on a pseudo-terminal at $1 (default /tmp/ttyXCD0) with the options
# that follow, then runs the program; stopping the program stops the stand-in.
set -e
cd "$(dirname "$0")/.."
link=${1:-/tmp/ttyXCD0}
shift || true
gcc -shared -fPIC -o stubs/libserialpty.so stubs/serialpty.c -ldl
dotnet build src/XcdCommander.csproj -v q -nologo
dotnet build stubs/DeviceStandin/DeviceStandin.csproj -v q -nologo
mono stubs/DeviceStandin/bin/Debug/net48/DeviceStandin.exe "$link" "$@" &
standin=$!
trap 'kill $standin 2>/dev/null' EXIT
echo "Type $link into the port box and press Connect."
LD_PRELOAD=$PWD/stubs/libserialpty.so MONO_IOMAP=all mono src/bin/Debug/net48/XcdCommander.exe
