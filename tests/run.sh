#!/bin/bash
# Runs CopySecureFiles as a user does, on a release tree made in a temp folder, and checks what it leaves.
set -euo pipefail
src="$(cd "$(dirname "$0")/.." && pwd)/src/CopySecureFiles"
dotnet build "$src" -v q --nologo
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
cd "$tmp"
rel=ElreVanPasswordSelfService/JIJISSPRSetUp/bin/Release
dirs="$rel $rel/WebServiceFiles $rel/WebServiceFiles/bin $rel/WindowsServiceFiles $rel/x64 $rel/x64/WebServiceFiles $rel/x64/WebServiceFiles/bin $rel/x64/WindowsServiceFiles"
for d in $dirs; do
  mkdir -p "$d/Config_secure" "$d/Other"
  echo plain > "$d/web.config"
  echo secure > "$d/Config_secure/web.config"
  echo keep > "$d/Other/keep.txt"
done
mkdir "$rel/x64/Keys_SECURE"
echo key > "$rel/x64/Keys_SECURE/key.txt"
dotnet run --project "$src"
fail() { echo "FAIL: $1"; echo "0 passed, 1 failed"; exit 1; }
for d in $dirs; do
  [ "$(cat "$d/web.config")" = secure ] || fail "$d/web.config not overwritten"
  [ -z "$(find "$d" -mindepth 1 -maxdepth 1 -type d -iname '*_secure')" ] || fail "_secure folder left in $d"
  [ "$(cat "$d/Other/keep.txt")" = keep ] || fail "$d/Other changed"
done
[ "$(cat "$rel/x64/key.txt")" = key ] || fail "file of _SECURE folder not copied"
echo "1 passed, 0 failed"
