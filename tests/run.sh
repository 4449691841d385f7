#!/usr/bin/env bash
# Builds every project and runs all tests under a virtual display, with the device stand-in
# answering on /dev/ttyUSB0 (ТРИД at 1 with 4 channels, at 5 with 2) and nothing on /dev/ttyUSB1.
set -eu
cd "$(dirname "$0")/.."
dev=$(bash stubs/device.sh 1:4 5:2)
empty=$(TRID_PORT=/dev/ttyUSB1 bash stubs/device.sh)
trap 'kill $dev $empty' EXIT
export MONO_IOMAP=all LANG=ru_RU.UTF-8 DOTNET_CLI_UI_LANGUAGE=en DOTNET_CLI_TELEMETRY_OPTOUT=1
export LD_PRELOAD=$PWD/stubs/bin/serial_shim.so
xvfb-run -a dotnet test NorteNo.slnx "$@"
