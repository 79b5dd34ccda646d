#!/usr/bin/env python3
"""Makes the placeholder content in content/Content from the bundle classes.

Reads 003_Lightomania/src/Bundles/*.cs and writes, for every ContentBundle with sprites or clips,
graphics/<Bundle>.png (one blank opaque white atlas) and graphics/<Bundle>.xml (a <res> per sprite
and clip: frames over the same white region, the named points, clip children and frames the code
uses); sounds/<name>.wav (silent) for every SoundResource and music/<name>.ogg (silent, made with
sox) for every MusicResource. Fonts, particles, shaders and data files are not made here.

Run from anywhere: python3 content/make_placeholders.py
"""
import math
import os
import re
import struct
import subprocess
import wave
import zlib

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
SRC = os.path.join(ROOT, "003_Lightomania", "src", "Bundles")
OUT = os.path.join(ROOT, "content", "Content")

# Frame size (w, h) by field name; the first pattern that matches wins.
SIZES = [
    (r"^(loc_)?pixel(_transparent)?$", (4, 4)),
    (r"^(back|menu_back)$", (768, 1024)),
    # particle and dust textures
    (r"^(ball|ball_star|star|part|wool|dust|lamp_shine_ball)$|_particle\d?$", (16, 16)),
    # BackgroundProcessor: two wall halves and two ceiling halves at twice their width, the floor below
    (r"^back\d\d_wall$", (217, 400)),
    (r"^back\d\d_floor$", (868, 180)),
    (r"^back\d\d_ceiling$", (220, 59)),
    (r"^screen_pack\d$", (430, 430)),  # PackSelectScreen crops it to 430x430
    (r"^ventilation_hole_back$", (264, 319)),  # drawn at twice its size around the pack screen
    (r"^paper_pack$", (260, 300)),
    (r"^paper_icon_pack\d$", (180, 180)),
    (r"^lock_(hole|el\d)$", (120, 120)),
    (r"^cyvotix_logo$", (400, 200)),
    (r"^button_play$", (300, 120)),
    (r"^lightomania_name$", (640, 220)),
    (r"^btn_wool_(up|down)$", (247, 68)),
    (r"^btn_buy_", (220, 68)),
    (r"^button_|^buttons_panel", (100, 100)),
    (r"_panel_bg$", (96, 96)),
    (r"^icon_lamp$", (140, 160)),
    (r"^(loc_)?(icon_|award_jump)", (60, 60)),
    (r"^(loc_)?flash_(on|off)$", (30, 30)),
    (r"^(loc_)?wing$", (60, 40)),
    (r"^(loc_)?jumps_panel_back$", (120, 50)),
    (r"^volume_slider_back_el_\d$", (380, 20)),
    (r"^volume_slider_button$", (40, 40)),
    (r"^(level_button_lock)$", (40, 50)),
    (r"^(base_wooden|base_el_wooden|base_metal|tin_el|slider_el|destroyable_platform_el)", (200, 30)),
    (r"^(kitchen_cabinet|children_cabinet|kitchen_ceiling|ceiling_playroom)", (200, 150)),
    (r"^(box_|cube_|tin_\d|saucepan)", (70, 70)),
    (r"^lamp", (60, 90)),
    (r"^(thorn_|sticky|joint_|combined_)", (60, 60)),
    (r"^char_body", (90, 90)),  # the character's body is a circle of radius 45
    (r"^(char_|eye|mouth|hit_|tongue|tooth|tin_eyeel|tin_mouth|sljuni)", (40, 40)),
]
DEFAULT_SIZE = (64, 64)


def size_of(field):
    for pattern, size in SIZES:
        if re.search(pattern, field):
            return size
    return DEFAULT_SIZE


# Frame counts for sprites whose callers set currentFrame directly.
SPRITE_FRAMES = {
    "icon_lamp": 3, "capture_figures": 3, "icon_music": 2, "icon_sound": 2, "icon_page": 2,
    "scroll_roller": 2, "loc_jumps_panel_back": 2, "loc_award_jump": 2, "joint_revolute_touch": 2,
}

# Sprites whose frames differ in size: SliceSetHPanel draws frames 0, 1, 2 as left, middle, right.
FRAME_SIZES = {
    "btn_wool_up": [(30, 68), (187, 68), (30, 68)],
    "btn_wool_down": [(30, 68), (187, 68), (30, 68)],
}

# Named points (frame-local px) read through resource.points.
FORMULA_POINTS = {"p_flashLabel": (20, 30), "p_jumpsInfo": (220, 30), "p_leftWing": (420, 40)}
# LocationScreen shows the level's formula in a strip 49 px high at the bottom of the window.
LOC_FORMULA_POINTS = {"p_flashLabel": (20, 12), "p_jumpsInfo": (220, -31), "p_leftWing": (420, 4)}
POINTS = {
    "CommonBundle.icon_lamp": {
        "p_flash0": (15, 125), "p_flash1": (55, 130), "p_flash2": (95, 125),
        "p_levelNum_LT": (20, 45), "p_levelNum_RB": (120, 95), "p_lampBlick": (25, 15)},
    "CommonBundle.formula_back": FORMULA_POINTS,
    "LocBundle.loc_formula_back": LOC_FORMULA_POINTS,
    "CommonBundle.mcSoundsSettingsDialog": {"p_mute_music_button": (20, 20), "p_mute_effects_button": (20, 135)},
    "CommonBundle.lightomania_name": {"p_free_label": (420, 160)},
}
# Socket at the middle of the frame: thorns, revolute joints and sticky pads.
SOCKETS = re.compile(r"^LocBundle\.(thorn_\d|joint_revolute_(motor|touch)|sticky_[12]|sticky_round_back)$")

# Clip frame counts where the callers need more than one frame.
CLIP_FRAMES = {
    "LocBundle.mcSecurityCameraL": 3, "LocBundle.mcSecurityCameraR": 3,
    "LocBundle.mcLaserRouterArrow": 2, "LocBundle.loc_formula_back": 2,
    "LocBundle.char_an_pull": 11, "LocBundle.char_an_pull_purple": 11,
    "IntroBundle.intro_scene_2": 60,  # IntroScreen acts at totalFrames - 40
    "CommonBundle.pause_menu_help": 3,  # HelpDialog shows a frame a page
}


# Children of plain clips that are not simply their depends at the origin:
# (instance name, depends entry, x, y, rotation in radians).
def _router():
    # centred on the router's body (a circle around the element's position)
    w, h = size_of("laser_router_body")
    kids = [("laser_router_body", "laser_router_body", -w / 2, -h / 2, 0)]
    for i in range(8):
        # direction 0 points up (LaserRouterController.getAngle)
        a = i * math.pi / 4 - math.pi / 2
        def at(r):
            return r * math.cos(a), r * math.sin(a)
        kids.append(("mcArrow%d" % i, "mcLaserRouterArrow") + at(85) + (a,))
        kids.append(("mcSelectedMark%d" % i, "laser_router_selected_direction_mark") + at(55) + (a,))
        kids.append(("mcAvailableMark%d" % i, "laser_router_avaliable_direction_mark") + at(55) + (a,))
    return kids


CHILDREN = {
    "LocBundle.mcLaserRouter": _router(),
    "CommonBundle.mcVolumeSlider": [("mcLine", "mcVolumeSliderLine", 0, 10, 0),
                                    ("btnScroller", "mcVolumeSliderButton", 4, 0, 0)],
}
# Placements of the children that the clip classes in CommonBundleClips.cs construct (by index).
CLASS_PLACES = {
    "mcSoundsSettingsDialog": {1: (140, 155), 2: (140, 45)},
    "mcWoolTextBtn": {1: (12, 13)},
    "laser_tip": {1: (20, 20), 2: (500, 20), 3: (110, 80)},
    "loc_tip_14": {1: (100, 150)},
}

RES_TYPES = ("SpriteResource", "MovieClipResource", "FontResource", "SoundResource", "MusicResource")


def read_sources():
    texts = {}
    for name in sorted(os.listdir(SRC)):
        if name.endswith(".cs"):
            with open(os.path.join(SRC, name), encoding="utf-8") as f:
                texts[name] = f.read()
    return texts


def parse(texts):
    """Returns {class: {"base": str, "fields": [(field, type, path, depends)]}} and clip classes."""
    classes = {}
    clip_classes = {}
    for text in texts.values():
        decls = list(re.finditer(r"^\s*(?:(?:public|internal|static|partial)\s+)*class\s+(\w+)(?:\s*:\s*([\w.]+))?", text, re.M))
        for i, m in enumerate(decls):
            body = text[m.end():decls[i + 1].start() if i + 1 < len(decls) else len(text)]
            cls = classes.setdefault(m.group(1), {"base": (m.group(2) or "").split(".")[-1], "fields": []})
            for f in re.finditer(r'public static readonly [\w.]+ (\w+) = (?:\w+\.add\()?new (?:[\w.]+\.)?(\w+)\("([^"]+)"\)\)?'
                                 r'(?:\s*\{\s*depends = \(\) => new object\[\] \{([^}]*)\}\s*\})?;', body):
                if f.group(2) in RES_TYPES:
                    cls["fields"].append([f.group(1), f.group(2), f.group(3), split_list(f.group(4))])
            # depends set in a static constructor through builder methods (LocBundle)
            builders = {b.group(1): split_list(b.group(2)) for b in re.finditer(
                r"static object\[\] (\w+) \(\)\s*\{\s*return new object\[\] \{(.*?)\};", body, re.S)}
            for d in re.finditer(r"(\w+)\.depends = new Func<object\[\]>\((\w+)\)", body):
                for fld in cls["fields"]:
                    if fld[0] == d.group(1):
                        fld[3] = builders[d.group(2)]
            # clip classes: base(CommonBundle.x) and the child count of constructInstances()
            res = re.search(r":\s*base\((\w+)\.(\w+)\)", body)
            ci = re.search(r"constructInstances\(\)\s*\{\s*(?://[^\n]*\n\s*)*return new [\w.]+\[\]\s*\{", body)
            if res and ci:
                clip_classes[res.group(2)] = count_items(body, ci.end())
    return classes, clip_classes


def split_list(s):
    return [x.strip() for x in s.split(",") if x.strip()] if s else []


def count_items(text, start):
    """Counts the top-level entries of an array initializer whose '{' ends just before start."""
    depth, count, seen = 0, 0, False
    for ch in text[start:]:
        if ch in "({[":
            depth += 1
        elif ch in ")}]":
            if depth == 0:
                return count + (1 if seen else 0)
            depth -= 1
        elif ch == "," and depth == 0:
            count, seen = count + 1, False
            continue
        if not ch.isspace():
            seen = True
    raise ValueError("unclosed initializer")


def sprite_size(index, dep):
    """Frame size of a depends entry of this bundle that is a sprite, else (0, 0)."""
    field = index.get(dep)
    return size_of(dep) if field and field[1] == "SpriteResource" else (0, 0)


def fmt(v):
    return ("%.2f" % v).rstrip("0").rstrip(".")


def place(x=0, y=0, r=0):
    return '<place x="%s" y="%s" r="%s" sx="1" sy="1"/>' % (fmt(x), fmt(y), fmt(r))


def bundle_xml(bundle, fields, clip_classes):
    lines, max_w, max_h = ["<bundle>"], 4, 4
    index = {f[0]: f for f in fields}
    for field, kind, path, depends in fields:
        key = bundle + "." + field
        if kind not in ("SpriteResource", "MovieClipResource"):
            continue
        lines.append('\t<res path="%s" scale="1">' % path)
        points = dict(POINTS.get(key, {}))
        if kind == "SpriteResource":
            w, h = size_of(field)
            max_w, max_h = max(max_w, w), max(max_h, h)
            if SOCKETS.match(key):
                points["p_socket"] = (w // 2, h // 2)
            for fw, fh in FRAME_SIZES.get(field) or [(w, h)] * SPRITE_FRAMES.get(field, 1):
                lines.append('\t\t<frame x="0" y="0" w="%d" h="%d" ax="0" ay="0"/>' % (fw, fh))
        for name, (x, y) in points.items():
            lines.append('\t\t<point name="%s" x="%s" y="%s"/>' % (name, fmt(x), fmt(y)))
        if kind == "MovieClipResource":
            frames = CLIP_FRAMES.get(key, 1)
            if field in clip_classes:
                # children come from the class; only their placements are described
                places = CLASS_PLACES.get(field, {})
                row = "".join(place(*places.get(i, (0, 0))) for i in range(clip_classes[field]))
            else:
                kids = CHILDREN.get(key) or [(d.split(".")[-1], d, 0, 0, 0) for d in depends]
                if "/char_animations/" in path:
                    # drawn at the character's centre: its parts are centred there
                    kids = [(n, d) + tuple(-v / 2 for v in sprite_size(index, d)) + (r,) for n, d, x, y, r in kids]
                for name, dep, x, y, r in kids:
                    lines.append('\t\t<instance name="%s" res="%d"/>' % (name, depends.index(dep)))
                row = "".join(place(x, y, r) for name, dep, x, y, r in kids)
                if all(k[2:] == (0, 0, 0) for k in kids):
                    # every child at the origin: no places (a child past a frame's list stands there)
                    row = None if frames == 1 else ""
            if row is not None:
                frame = "<clipFrame>%s</clipFrame>" % row if row else "<clipFrame/>"
                lines.extend("\t\t" + frame for _ in range(frames))
        lines.append("\t</res>")
    lines.append("</bundle>")
    return "\n".join(lines) + "\n", max_w, max_h


def write_png(path, w, h):
    raw = (b"\x00" + b"\xff" * (3 * w)) * h
    def chunk(tag, data):
        return struct.pack(">I", len(data)) + tag + data + struct.pack(">I", zlib.crc32(tag + data) & 0xffffffff)
    with open(path, "wb") as f:
        f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 2, 0, 0, 0))
                + chunk(b"IDAT", zlib.compress(raw, 9)) + chunk(b"IEND", b""))


def write_wav(path):
    with wave.open(path, "wb") as w:
        w.setnchannels(1)
        w.setsampwidth(2)
        w.setframerate(8000)
        w.writeframes(b"\x00\x00" * 160)  # 0.02 s


def write_ogg(path):
    # -R: same output on every run
    subprocess.run(["sox", "-R", "-n", "-r", "22050", "-c", "1", path, "trim", "0", "0.5"], check=True)


def ensure_dir(path):
    os.makedirs(os.path.dirname(path), exist_ok=True)


def main():
    classes, clip_classes = parse(read_sources())
    for name, cls in sorted(classes.items()):
        fields = cls["fields"]
        if cls["base"] == "ContentBundle" and any(f[1] in ("SpriteResource", "MovieClipResource") for f in fields):
            xml, w, h = bundle_xml(name, fields, clip_classes)
            target = os.path.join(OUT, "graphics", name)
            ensure_dir(target)
            with open(target + ".xml", "w", encoding="utf-8") as f:
                f.write(xml)
            write_png(target + ".png", w, h)
        for field, kind, path, _ in fields:
            target = os.path.join(OUT, path)
            if kind == "SoundResource":
                ensure_dir(target)
                write_wav(target + ".wav")
            elif kind == "MusicResource":
                ensure_dir(target)
                write_ogg(target + ".ogg")


if __name__ == "__main__":
    main()
