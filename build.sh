#!/usr/bin/env bash
# Builds both programs, the device stand-in and the tests into bin/, then runs the tests under Xvfb.
# Usage: bash build.sh          (build and test)
#        bash build.sh --no-test (build only)
set -euo pipefail
cd "$(dirname "$0")"
dotnet restore -v q tests/Tests.csproj >/dev/null
for p in NetworkSettings_Brivalin/NetworkSettings_Brivalin.csproj ECR3/ECR3.csproj; do
	[ -f "$p" ] && dotnet build -nologo -v q "$p" >/tmp/ecr3_build.log 2>&1 || { cat /tmp/ecr3_build.log; exit 1; }
done
[ -f stubs/build.sh ] && bash stubs/build.sh
dotnet build -nologo -v q tests/Tests.csproj >/tmp/ecr3_build.log 2>&1 || { cat /tmp/ecr3_build.log; exit 1; }
[ "${1:-}" = "--no-test" ] && exit 0
nuget=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
shim=""; [ -f bin/libptyshim.so ] && shim="$PWD/bin/libptyshim.so"
cd bin/tests
set +e
LD_PRELOAD="$shim" xvfb-run -a mono "$nuget/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll -noshadow -parallel none 2>&1 | tee /tmp/ecr3_tests.log
rc=${PIPESTATUS[0]}
set -e
total=$(grep -oE "Total: [0-9]+" /tmp/ecr3_tests.log | tail -1 | grep -oE "[0-9]+")
failed=$(grep -oE "Failed: [0-9]+" /tmp/ecr3_tests.log | tail -1 | grep -oE "[0-9]+")
errors=$(grep -oE "Errors: [0-9]+" /tmp/ecr3_tests.log | tail -1 | grep -oE "[0-9]+")
echo "$(( ${total:-0} - ${failed:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
exit $rc
