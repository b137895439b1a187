#!/bin/bash
# ./start.sh <Name> [args...]: runs the program or example <Name> (built by test.sh or dotnet build Apps.sln)
# under Mono, with the native stand-ins on LD_LIBRARY_PATH, and under xvfb-run when it uses WinForms.
set -e
root="$(cd "$(dirname "$0")" && pwd)"
name="$1"
if [ -z "$name" ]; then
    echo "usage: ./start.sh <Name> [args...]" >&2
    exit 2
fi
shift
exe=$(ls "$root"/*/bin/Debug/"$name.exe" "$root"/examples/*/bin/Debug/"$name.exe" 2>/dev/null | head -1)
if [ -z "$exe" ]; then
    echo "no program or example named $name; build first: dotnet build Apps.sln" >&2
    exit 2
fi
export LD_LIBRARY_PATH="$root/stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_IOMAP=all
if grep -q "System.Windows.Forms" "$exe" && [ -z "$DISPLAY" ]; then
    exec xvfb-run -a mono "$exe" "$@"
fi
exec mono "$exe" "$@"
