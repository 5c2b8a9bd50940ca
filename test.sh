#!/usr/bin/env bash
# Restores, builds everything and runs all tests under mono (Xvfb gives forms a display).
set -o pipefail
cd "$(dirname "$0")"
dotnet build MatrixMobile.sln -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
out=$(mktemp)
xvfb-run -a mono "$runner" tests/MatrixMobile.Tests/bin/Debug/net48/MatrixMobile.Tests.dll -noshadow -parallel none | tee "$out"
rc=${PIPESTATUS[0]}
line=$(grep -E "^=== TEST EXECUTION SUMMARY|Total: " "$out" | tail -n 1)
total=$(echo "$line" | sed -n 's/.*Total: \([0-9]*\).*/\1/p')
failed=$(echo "$line" | sed -n 's/.*Failed: \([0-9]*\).*/\1/p')
rm -f "$out"
total=${total:-0}; failed=${failed:-1}
echo "$((total - failed)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
