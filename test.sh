#!/usr/bin/env bash
# Build and test: installs what is missing (Debian, NuGet), sets up the database, builds every part
# into bin/ and runs the xunit tests under Xvfb with mono.
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v Xvfb >/dev/null || need+=(xvfb)
[ -x /usr/lib/postgresql/15/bin/postgres ] || need+=(postgresql-15)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi
[ -f db/setup.sh ] && bash db/setup.sh
dotnet build Calmelix.sln -nologo -v q
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
  export DISPLAY=:99
  sleep 1
fi
export MONO_IOMAP=all
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe bin/Calmelix.Tests.dll -noshadow "$@"
