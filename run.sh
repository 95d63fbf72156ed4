#!/usr/bin/env bash
# Builds, starts the image server stand-in (stubs/ImageServer) in the background, then runs the
# program with mono: on $DISPLAY when it is set, else under xvfb-run with a 480x640 screen.
set -e
cd "$(dirname "$0")"
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 480x640x24" "$0" "$@"
fi
dotnet build stubs/ImageServer/ImageServer.csproj -nologo -v q
dotnet build src/ValriTia.WindowsMobile.UI.csproj -nologo -v q
mono stubs/ImageServer/bin/Debug/net48/ImageServer.exe &
server=$!
# The device's shell shows every program full screen; this window manager does that here. It
# ends at once where another window manager runs.
matchbox-window-manager -use_titlebar no 2>/dev/null &
wm=$!
trap 'kill $server $wm 2>/dev/null' EXIT
mono src/bin/Debug/net48/ValriTia.WindowsMobile.UI.exe "$@"
