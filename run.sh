#!/usr/bin/env bash
# Starts Calmelix as users start it: sets up the database if needed (db/setup.sh), builds bin/ when
# it is missing, starts Xvfb when there is no DISPLAY, and runs bin/Calmelix.exe with mono.
# Needs what test.sh installs (mono-complete, xvfb, postgresql-15) and the .NET SDK; runs as root.
set -euo pipefail
cd "$(dirname "$0")"
bash db/setup.sh
[ -f bin/Calmelix.exe ] || dotnet build Calmelix.sln -nologo -v q
if [ -z "${DISPLAY:-}" ]; then
  n=90
  while [ -e /tmp/.X11-unix/X$n ]; do n=$((n + 1)); done
  Xvfb :$n -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
  export DISPLAY=:$n
  sleep 1
  echo "Calmelix runs on the X display $DISPLAY (see it: DISPLAY=$DISPLAY import -window root shot.png)."
fi
MONO_IOMAP=all mono bin/Calmelix.exe
