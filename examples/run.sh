#!/usr/bin/env bash
# NORTENO's start: builds the example and runs it under Xvfb (or on $DISPLAY when there is one).
# Under Xvfb nobody can see the question, so xdotool answers it as a person would, with Enter (Yes).
set -euo pipefail
cd "$(dirname "$0")/.."
PACKAGES="mono-devel libgdiplus xvfb xauth fonts-dejavu-core xdotool"
dpkg -s $PACKAGES >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PACKAGES >/dev/null; }
dotnet build examples/Example -c Release -nologo -v q
EXE=examples/Example/bin/Release/net48/Example.exe
if [ -n "${DISPLAY:-}" ]; then
  mono $EXE
else
  xvfb-run -a bash -c "(sleep 8; xdotool search --sync --name '^Confirm$' windowfocus --sync key Return) & mono $EXE"
fi
