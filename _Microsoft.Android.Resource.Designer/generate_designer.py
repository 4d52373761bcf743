#!/usr/bin/env python3
"""Turns the R.java that aapt writes for the app's resources into the C# resource designer of .NET for Android.

Usage: generate_designer.py <aapt -J folder> <output .cs file> [<the app's Resources folder>]

aapt read a lower-cased copy of the Resources folder; a resource from a file keeps the case of its file's name.
"""
import pathlib, re, sys

# R's nested class names that .NET for Android spells otherwise; the rest are capitalised.
NAMES = {"attr": "Attribute", "dimen": "Dimension", "anim": "Animation", "bool": "Boolean", "integer": "Integer"}

java_dir, output = pathlib.Path(sys.argv[1]), pathlib.Path(sys.argv[2])
# (type, lower-cased name) -> the file's own name, for the resources that are files (res/layout-land/Name.xml: layout).
FILE_NAMES = {}
if len(sys.argv) > 3:
    for file in pathlib.Path(sys.argv[3]).glob("*/*"):
        if file.parent.name.split("-")[0] != "values":
            FILE_NAMES[(file.parent.name.split("-")[0], file.name.split(".")[0].lower())] = file.name.split(".")[0]
r_java = next(java_dir.rglob("R.java"))
text = re.sub(r"/\*.*?\*/", "", r_java.read_text(), flags=re.S)

lines = [
    "// Generated at build time from the app's resources (aapt's R.java) by generate_designer.py: do not edit.",
    "namespace _Microsoft.Android.Resource.Designer;",
    "",
    "public partial class ResourceConstant",
    "{",
]
for kind, body in re.findall(r"public static final class (\w+)\s*\{(.*?)\n    \}", text, flags=re.S):
    lines.append(f"    public partial class {NAMES.get(kind, kind[:1].upper() + kind[1:])}")
    lines.append("    {")
    for name, values in re.findall(r"public static final int\[\]\s*(\w+)\s*=\s*\{(.*?)\};", body, flags=re.S):
        items = ", ".join(v.strip() for v in values.split(",") if v.strip())
        lines.append(f"        public static int[] {name} = new int[] {{ {items} }};")
    for name, value in re.findall(r"public static final int\s+(\w+)\s*=\s*(\w+);", body):
        lines.append(f"        public const int {FILE_NAMES.get((kind, name), name)} = {value};")
    lines.append("    }")
lines += [
    "}",
    "",
    "public partial class Resource : ResourceConstant",
    "{",
    "}",
    "",
]
output.parent.mkdir(parents=True, exist_ok=True)
output.write_text("\n".join(lines))
