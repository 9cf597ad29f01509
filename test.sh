#!/usr/bin/env bash
# Builds the solution and runs every xunit test under Mono (in Xvfb when there is no display).
# The tests start the device stand-in themselves. The last line reads "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build UVpadViewer2_0.sln -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp -d)
# The program's user settings go to a fresh home, so the tests never touch the user's own.
run=(env HOME="$out" mono "$runner" tests/UVpadViewer2_0.Tests/bin/Debug/net48/UVpadViewer2_0.Tests.dll -parallel none -noappdomain -xml "$out/results.xml")
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a -s "-screen 0 1400x900x24" "${run[@]}"; fi
rc=$?
total=$(grep -o 'total="[0-9]*"' "$out/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' "$out/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
skipped=$(grep -o 'skipped="[0-9]*"' "$out/results.xml" 2>/dev/null | head -1 | grep -o '[0-9]*')
if [ -z "$total" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
