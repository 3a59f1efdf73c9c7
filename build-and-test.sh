#!/usr/bin/env bash
# Builds the solution and runs every test under Mono (a virtual X display for the forms, cupsd with a
# PDF queue for printing; a cupsd this script starts is stopped at the end).
# Ends with "P passed, F failed"; exits non-zero when the build or a test fails.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build RTFDilekce.sln -nologo -v q -clp:ErrorsOnly || exit 1
# the printer of the printing test: a CUPS queue named PDF that writes PDFs into ~/PDF
cupsd_pid=""
if ! lpstat -r 2>/dev/null | grep -q "scheduler is running"; then
  setsid /usr/sbin/cupsd -f >/dev/null 2>&1 &
  cupsd_pid=$!
  for i in $(seq 1 50); do lpstat -r 2>/dev/null | grep -q "scheduler is running" && break; sleep 0.2; done
fi
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF 2>/dev/null
trap '[ -n "$cupsd_pid" ] && kill "$cupsd_pid"' EXIT
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
log=$(mktemp)
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/RTFDilekce.Tests/bin/Debug/net48/RTFDilekce.Tests.dll -parallel none 2>&1 | tee "$log"
summary=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' "$log" | tail -n 1)
rm -f "$log"
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
