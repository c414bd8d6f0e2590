#!/usr/bin/env bash
# Starts the editor: ./start.sh DE|EN [PAC|PNC|PTX|PAB|PNX]. The controller stand-in is started
# first, unless something already listens on 127.0.0.1:11000, and stopped when the editor closes.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build -nologo -v q src/DalvaRen.csproj
if ! (exec 3<>/dev/tcp/127.0.0.1/11000) 2>/dev/null; then
	dotnet build -nologo -v q stubs/PACSteuerung/PACSteuerung.csproj
	mono stubs/PACSteuerung/bin/Debug/net48/PACSteuerung.exe &
	trap "kill $!" EXIT
	until (exec 3<>/dev/tcp/127.0.0.1/11000) 2>/dev/null; do sleep 0.2; done
fi
if [ -n "${DISPLAY:-}" ]; then
	mono src/bin/Debug/net48/DalvaRen.exe "$@"
else
	xvfb-run -a mono src/bin/Debug/net48/DalvaRen.exe "$@"
fi
