#!/usr/bin/env bash
# Starts the program with the receiver stand-in: builds, starts stubs/DeviceStandIn on two free
# loopback ports (the receiver's stream and the box's console), links COM5 and COM6 in the working
# directory to them with socat, runs the program with the pty shim preloaded, and stops the
# stand-in and socat when the program exits.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
cd "$top"
dotnet build FenneVan.sln >/dev/null
dotnet build stubs/DeviceStandIn >/dev/null
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1])'; }
RECEIVER_PORT=$(free_port)
CONSOLE_PORT=$(free_port)
pids=()
cleanup() { kill "${pids[@]}" 2>/dev/null || true; rm -f COM5 COM6; }
trap cleanup EXIT
mono stubs/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe --port "$RECEIVER_PORT" --nmea stubs/sample.nmea \
  $( [ -f stubs/sample.ubx ] && echo --ubx stubs/sample.ubx ) --console-port "$CONSOLE_PORT" --settings stubs/box-settings.ini &
pids+=($!)
sleep 1
socat pty,link=COM5,raw,echo=0 tcp:127.0.0.1:"$RECEIVER_PORT" &
pids+=($!)
socat pty,link=COM6,raw,echo=0 tcp:127.0.0.1:"$CONSOLE_PORT" &
pids+=($!)
echo "receiver stand-in: pick COM5, or type 127.0.0.1:$RECEIVER_PORT; the box's console is COM6"
MONO_IOMAP=all LD_PRELOAD="$top/stubs/ptyshim.so" mono src/bin/Debug/net48/FenneVan.exe
