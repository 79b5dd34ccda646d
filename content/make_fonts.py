#!/usr/bin/env python3
"""Makes the glyph atlases content/Content/fonts/<name>.png + <name>.xml (Latin and Cyrillic),
from Debian's fonts-dejavu-core with ImageMagick (/usr/bin/convert). Run: python3 content/make_fonts.py"""
import os, struct, subprocess, zlib

FONTS = {"font1": "DejaVuSans-Bold.ttf", "loc_font1": "DejaVuSans-Bold.ttf"}
FONT_DIR = "/usr/share/fonts/truetype/dejavu/"
POINTSIZE = 56
WIDTH = 1024
CHARS = ([chr(c) for c in range(0x20, 0x7F)] + [chr(c) for c in range(0xA0, 0x100)]
	+ [chr(c) for c in range(0x400, 0x460)] + list("\u0490\u0491\u2013\u2014\u2018\u2019\u201C\u201D\u201E\u2022\u2026\u2116"))
OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "Content", "fonts")


def convert(font, text, *args):
	cmd = ["/usr/bin/convert", "-background", "none", "-fill", "white", "-font", font,
		"-pointsize", str(POINTSIZE), "label:" + text.replace("\\", "\\\\").replace("%", "%%")] + list(args)
	return subprocess.run(cmd, check=True, capture_output=True).stdout


def glyph(font, ch):
	"""(advance, line height, x offset, y offset, w, h, alpha bytes) of one character."""
	# Drawn between two bars, so blanks and bearings keep their width.
	full = convert(font, "|" + ch + "|", "-format", "%w %h", "info:-").split()
	bars = convert(font, "||", "-format", "%w", "info:-")
	adv, line = int(full[0]) - int(bars), int(full[1])
	if not ch.strip():
		return adv, line, 0, 0, 0, 0, b""
	info = convert(font, ch, "-trim", "-format", "%w %h %X %Y", "info:-").decode().split()
	w, h, x, y = int(info[0]), int(info[1]), int(info[2]), int(info[3])
	alpha = convert(font, ch, "-trim", "+repage", "-alpha", "extract", "-depth", "8", "gray:-")
	return adv, line, x, y, w, h, alpha


def png(path, width, height, alpha):
	# Grey + alpha, 8 bits: white glyphs whose coverage is the alpha.
	rows = b"".join(b"\0" + bytes(v for a in alpha[r * width:(r + 1) * width] for v in (255, a)) for r in range(height))
	chunk = lambda kind, data: struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
	with open(path, "wb") as f:
		f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 4, 0, 0, 0))
			+ chunk(b"IDAT", zlib.compress(rows, 9)) + chunk(b"IEND", b""))


def make(name, file):
	font = FONT_DIR + file
	glyphs = [(ch,) + glyph(font, ch) for ch in CHARS]
	x = y = row = 0
	places = []
	for ch, adv, line, ox, oy, w, h, alpha in glyphs:
		if x + w > WIDTH:
			x, y, row = 0, y + row + 1, 0
		places.append((x, y))
		x, row = x + w + 1, max(row, h)
	height = y + row
	atlas = bytearray(WIDTH * height)
	lines = []
	for (ch, adv, line, ox, oy, w, h, alpha), (px, py) in zip(glyphs, places):
		for r in range(h):
			atlas[(py + r) * WIDTH + px:(py + r) * WIDTH + px + w] = alpha[r * w:(r + 1) * w]
		lines.append('\t<char id="%d" x="%d" y="%d" w="%d" h="%d" ox="%d" oy="%d" adv="%d"/>' % (ord(ch), px, py, w, h, ox, oy, adv))
	png(os.path.join(OUT, name + ".png"), WIDTH, height, atlas)
	with open(os.path.join(OUT, name + ".xml"), "w", encoding="utf-8") as f:
		f.write('<font lineSpacing="%d" spacing="0" default="?">\n%s\n</font>\n' % (glyphs[0][2], "\n".join(lines)))


if __name__ == "__main__":
	os.makedirs(OUT, exist_ok=True)
	for name, file in FONTS.items():
		make(name, file)
