#!/usr/bin/env bash
# Builds if needed, starts the device stand-in (ТРИД at address 1 with 4 channels and at 5 with
# 2) on /dev/ttyUSB0, then the program from its output folder.
set -eu
top=$(cd "$(dirname "$0")" && pwd)
dotnet build "$top/NorteNo" -nologo -v q
dev=$(bash "$top/stubs/device.sh" 1:4 5:2)
trap 'kill $dev' EXIT
cd "$top/NorteNo/bin/Debug/net48"
export MONO_IOMAP=all LANG=ru_RU.UTF-8
run="env LD_PRELOAD=$top/stubs/bin/serial_shim.so mono NorteNo.exe"
if [ -n "${DISPLAY:-}" ]; then $run; else xvfb-run -a -s "-screen 0 1280x900x24" $run; fi
