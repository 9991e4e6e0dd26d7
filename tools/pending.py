#!/usr/bin/env python3
"""Writes pending.props: the src files left out of Game.csproj because they do not compile yet.

Starts from an empty list, builds, leaves out every src file the compiler reports an error in,
and builds again until the build passes. An error outside src (a stand-in) stops it.
Usage: python3 tools/pending.py [--artifacts DIR] [--props FILE]
(--props writes another list, built with -p:PendingProps=FILE, so that several people can work at once)
"""
import os, re, subprocess, sys

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
PROPS = os.path.join(ROOT, "pending.props")
ERR = re.compile(r"^(.*?)\((\d+),\d+\): error (\w+)")

def write(files):
    with open(PROPS, "w") as f:
        f.write("<Project>\n  <!-- src files left out of the build until they compile: written by tools/pending.py -->\n  <ItemGroup>\n")
        for p in sorted(files):
            f.write(f'    <Compile Remove="{p}" />\n')
        f.write("  </ItemGroup>\n</Project>\n")

def build(art):
    cmd = ["dotnet", "build", os.path.join(ROOT, "Game.csproj"), "-clp:ErrorsOnly;NoSummary", "-nologo", "-v:q"]
    if art:
        cmd += ["--artifacts-path", art]
    cmd += ["-p:PendingProps=" + PROPS]
    out = subprocess.run(cmd, stdout=subprocess.PIPE, stderr=subprocess.STDOUT, text=True).stdout
    bad, other = set(), []
    for line in out.splitlines():
        m = ERR.match(line.strip())
        if not m:
            continue
        path = os.path.relpath(os.path.abspath(m.group(1)), ROOT).replace(os.sep, "/")
        if path.startswith("src/"):
            bad.add(path)
        else:
            other.append(line.strip())
    return out, bad, other

def main():
    global PROPS
    art = sys.argv[sys.argv.index("--artifacts") + 1] if "--artifacts" in sys.argv else None
    if "--props" in sys.argv:
        PROPS = os.path.abspath(sys.argv[sys.argv.index("--props") + 1])
    pending = set()
    write(pending)
    while True:
        out, bad, other = build(art)
        if other:
            print("\n".join(sorted(set(other))[:50]))
            sys.exit("errors outside src: mend them first")
        if not bad:
            if re.search(r": error ", out):
                print(out[-3000:])
                sys.exit("the build fails outside the compiler")
            break
        pending |= bad
        write(pending)
        print(f"left out {len(bad)} more, {len(pending)} in all", flush=True)
    total = sum(1 for d, _, fs in os.walk(os.path.join(ROOT, "src")) for f in fs if f.endswith(".cs"))
    print(f"pending: {len(pending)} of {total} src files")

if __name__ == "__main__":
    main()
