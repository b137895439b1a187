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
# The download servers the code names are stood in for by a static file server on 127.0.0.1 over
# stubs/server/; HTTP_LIB's Download_Lib_Class reads its address from DL_SERVER_ADDR, 023's monitor firmware
# check from MONITOR_FW_SERVER_ADDR.
if [ -d "$root/stubs/server" ] && { [ -z "$DL_SERVER_ADDR" ] || [ -z "$MONITOR_FW_SERVER_ADDR" ]; }; then
    port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
    python3 -m http.server --bind 127.0.0.1 "$port" --directory "$root/stubs/server" >/dev/null 2>&1 &
    server=$!
    trap 'kill $server 2>/dev/null' EXIT
    for _ in $(seq 50); do
        python3 -c "import socket; socket.create_connection(('127.0.0.1', $port))" 2>/dev/null && break
        sleep 0.1
    done
    [ -n "$DL_SERVER_ADDR" ] || export DL_SERVER_ADDR="http://127.0.0.1:$port/LiveUpdate4/"
    [ -n "$MONITOR_FW_SERVER_ADDR" ] || export MONITOR_FW_SERVER_ADDR="http://127.0.0.1:$port/"
fi
if grep -q "System.Windows.Forms" "$exe" && [ -z "$DISPLAY" ]; then
    xvfb-run -a mono "$exe" "$@"
else
    mono "$exe" "$@"
fi
