#!/bin/bash
# Builds every native stand-in stubs/native/<Library>.c into stubs/bin/lib<Library>.so.
set -e
cd "$(dirname "$0")"
mkdir -p bin
for source in native/*.c; do
    name=$(basename "$source" .c)
    gcc -shared -fPIC -O2 -Wall -o "bin/lib$name.so" "$source"
done
