#!/usr/bin/env bash
# Builds the device stand-in and the serial shim into stubs/bin, starts the stand-in with the
# given ADDRESS:CHANNELS arguments in the background, waits for /dev/ttyUSB0 and prints its pid.
set -eu
cd "$(dirname "$0")"
mkdir -p bin
[ bin/trid_sim -nt trid_sim.c ] || gcc -O2 -o bin/trid_sim trid_sim.c
[ bin/serial_shim.so -nt serial_shim.c ] || gcc -O2 -shared -fPIC -o bin/serial_shim.so serial_shim.c -ldl
bin/trid_sim "$@" >/dev/null 2>>/tmp/trid_sim.log &
for i in $(seq 50); do [ -e "${TRID_PORT:-/dev/ttyUSB0}" ] && break; sleep 0.1; done
echo $!
