#!/usr/bin/env bash
# Builds the tool once, runs it in a temp folder on small files made here and compares the output bytes.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
dotnet build "$root/src" -c Release -o "$tmp/bin" >"$tmp/build.log" || { cat "$tmp/build.log"; exit 1; }
cd "$tmp"
run() { dotnet "$tmp/bin/ConsoleApplicationSydenix.dll" "$@"; }
ff() { head -c "$1" /dev/zero | tr '\0' '\377'; }
printf AB >a
printf CD >b

# Offsets are hex: START 3, END A (10).
merge() { out=$(run a 3 b A o1) && [ -z "$out" ] && { ff 3; printf AB; ff 5; printf CD; } | cmp - o1; }
overlay() {
    printf ABCDEF >long
    out=$(run long 1 b 4 o2) && [ "$out" = "File2 overlay file1" ] && { ff 1; printf ABC; printf CD; } | cmp - o2
}
# A missing FILE1 stops before OUT is made; a missing FILE2 is named too and OUT keeps what was written.
missing() {
    out=$(run nofile1 0 b 4 o3) && [[ $out == *"Could not find file"*nofile1* ]] && [ ! -e o3 ] &&
        out=$(run a 0 nofile2 4 o4) && [[ $out == *"Could not find file"*nofile2* ]] && printf AB | cmp - o4
}
defaults() {
    mkdir d && cp a d/first.txt && out=$(cd d && run) && [ -z "$out" ] &&
        { printf AB; ff $((0x1800 - 2)); printf AB; } | cmp - d/last.bin
}

pass=0 fail=0
for t in merge overlay missing defaults; do
    if $t; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $t"; fi
done
echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
