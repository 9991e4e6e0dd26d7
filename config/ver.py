#!/usr/bin/env python3
"""Rewrites the version files the client's HashManager compares (run it after editing a table):
windows/cfg1/ver_csv.txt, one line a table: config/NAME,md5 of the file,size (the client downloads the ones that differ
from its own copy), and an empty windows/art1/ver_art.txt (no art is served)."""
import hashlib, os

HERE = os.path.dirname(os.path.abspath(__file__))
CFG = os.path.join(HERE, "windows", "cfg1")
ART = os.path.join(HERE, "windows", "art1")

lines = []
for f in sorted(os.listdir(os.path.join(CFG, "config"))):
    if f.endswith(".ab"):
        data = open(os.path.join(CFG, "config", f), "rb").read()
        lines.append("config/%s,%s,%d\n" % (f[:-3], hashlib.md5(data).hexdigest(), len(data)))
with open(os.path.join(CFG, "ver_csv.txt"), "w", newline="\n") as out:
    out.writelines(lines)
os.makedirs(ART, exist_ok=True)
open(os.path.join(ART, "ver_art.txt"), "w").close()
print("%d tables" % len(lines))
