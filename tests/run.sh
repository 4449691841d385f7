#!/usr/bin/env bash
# Builds every project and runs all tests under a virtual display.
set -eu
cd "$(dirname "$0")/.."
export MONO_IOMAP=all LANG=ru_RU.UTF-8 DOTNET_CLI_UI_LANGUAGE=en DOTNET_CLI_TELEMETRY_OPTOUT=1
xvfb-run -a dotnet test NorteNo.slnx
