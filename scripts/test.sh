#!/usr/bin/env bash
# Installs what is missing, builds, starts the stand-ins and runs the tests under Xvfb.
# Extra arguments go to 'dotnet test' (for example --filter Name).
set -e
source "$(dirname "${BASH_SOURCE[0]}")/env.sh"
bash "$root/scripts/install.sh"
cd "$root"
dotnet build -v q --nologo 会员管理系统.slnx
dotnet build -v q --nologo stubs/SqlServer
data=$(mktemp -d)
export HY_STANDINS=$data
trap 'bash "$root/scripts/standins.sh" stop "$data"' EXIT
bash scripts/standins.sh start "$data"
export LD_LIBRARY_PATH="$root/tests/会员管理系统.Tests/bin/Debug/net48"
export DOTNET_CLI_UI_LANGUAGE=en
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test --no-build tests/会员管理系统.Tests "$@" | tee "$data/test.log"
rc=${PIPESTATUS[0]}
# The closing line in the plain form: N passed, N failed, N skipped.
sed -n 's/.*Failed: *\([0-9]*\), *Passed: *\([0-9]*\), *Skipped: *\([0-9]*\).*/\2 passed, \1 failed, \3 skipped/p' "$data/test.log" | tail -1
exit $rc
