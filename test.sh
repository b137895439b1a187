#!/bin/bash
# Installs what is missing, builds the native stand-ins and Apps.sln, and runs the xunit tests under Mono.
set -e
cd "$(dirname "$0")"
missing=""
for package in mono-devel xvfb xauth libgdiplus p7zip-full openssl; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
bash stubs/build.sh
dotnet build Apps.sln
export LD_LIBRARY_PATH="$PWD/stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_IOMAP=all
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$runner" tests/Apps.Tests/bin/Debug/Apps.Tests.dll -parallel none -noshadow "$@"
