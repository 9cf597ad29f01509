#!/usr/bin/env bash
# Builds, starts the radiometer stand-in (stubs/UVpadDevice) on /dev/ttyUSB0, then the program;
# the stand-in stops when the program ends. Arguments go to the stand-in, e.g. --count 0.
set -u
cd "$(dirname "$0")"
dotnet build UVpadViewer2_0.sln -nologo -v q -clp:ErrorsOnly || exit 1
mono stubs/UVpadDevice/bin/Debug/net48/UVpadDevice.exe "$@" &
device=$!
trap 'kill $device 2>/dev/null; wait $device; [ -L /dev/ttyUSB0 ] && rm -f /dev/ttyUSB0' EXIT
for i in $(seq 50); do [ -e /dev/ttyUSB0 ] && break; sleep 0.1; done
mono src/UVpadViewer2_0/bin/Debug/net48/UVpadViewer2_0.exe
