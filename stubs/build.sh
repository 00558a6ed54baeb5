#!/bin/sh
# build.sh: builds the stand-ins in stubs/ into bin/: the fiscal device stand-in (DeviceStandIn.exe), the pty shim (libptyshim.so) and the logo editor stand-in (LogoEditor.exe).
set -e
cd "$(dirname "$0")"
mkdir -p ../bin
dotnet build -nologo -v q DeviceStandIn/DeviceStandIn.csproj
dotnet build -nologo -v q logo_editor/LogoEditor.csproj
gcc -shared -fPIC -O2 -Wall -o ../bin/libptyshim.so ptyshim/ptyshim.c -ldl
