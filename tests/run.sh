#!/bin/bash
# Builds the program and its tests, then runs them with xunit's console runner under Mono and Xvfb.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/Altetro.Tests/Altetro.Tests.csproj -c Release -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48*/xunit.console.exe 2>/dev/null | head -1)
[ -n "$runner" ] || runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net4*/xunit.console.exe | tail -1)
out=tests/Altetro.Tests/bin/Release/net48
rc=0
# the Firebird server, running as its own user, creates the test database in this folder
# each run starts from a new database, made from the schema by the program
export ALTETRO_TEST_DIR=${ALTETRO_TEST_DIR:-/tmp/altetro-test}
mkdir -p "$ALTETRO_TEST_DIR" && chmod 777 "$ALTETRO_TEST_DIR" && rm -f "$ALTETRO_TEST_DIR"/*.FDB
LANG=hr_HR.UTF-8 MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "$out/Altetro.Tests.dll" -noshadow -parallel none -verbose -xml "$ALTETRO_TEST_DIR/tests.xml" "$@" || rc=$?
python3 - <<'PY'
import os, xml.etree.ElementTree as ET
a = ET.parse(os.environ['ALTETRO_TEST_DIR'] + '/tests.xml').getroot().find('assembly')
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $rc
