#!/usr/bin/env bash
# Builds everything and runs the xunit tests under mono on a 480x640 Xvfb screen.
set -e
cd "$(dirname "$0")"
dotnet build tests/ValriTia.WindowsMobile.UI.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
cd tests/bin/Debug/net48
xvfb-run -a -s "-screen 0 480x640x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" ValriTia.WindowsMobile.UI.Tests.dll -noshadow "$@"
