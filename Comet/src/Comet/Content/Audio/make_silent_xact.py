#!/usr/bin/env python3
"""Writes the game's placeholder XACT audio: CometAudio.xgs (categories Music and Effects, the
global variable CometStreak), and a wave bank and a sound bank each for effects and music whose
cues all play one short silent wave. Run it in this folder; the files it writes are kept beside it."""
import struct

ZERO_DB = 0xB4          # XACT's volume byte for 0 dB
CATEGORIES = ['Music', 'Effects']
EFFECT_CUES = ['blip', 'explosion_2', 'menu_click', 'time_warning', 'time_vortex_vocal', 'time_vortex_chime_2',
               'extra_time_vocal', 'bonus', 'multiplier', 'incoming_horn', 'extra_life', 'game_over', 'mega_bonus',
               'comet_catch', 'comet_sparkle']
MUSIC_CUES = ['Ambient_Loop', 'Orchestral_Beat_Loop', 'Orchestral_Hit', 'Comet_Sales_Pitch']


def settings():
    cat_names = b''.join(n.encode() + b'\0' for n in CATEGORIES)
    var_names = b'CometStreak\0'
    head = 77
    cats_off = head
    cats = b''.join(struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0xFFFF, ZERO_DB, 0x2) for _ in CATEGORIES)
    vars_off = cats_off + len(cats)
    var = struct.pack('<Bfff', 0x1, 1.0, 0.0, 100.0)        # public, global
    cat_names_off = vars_off + len(var)
    var_names_off = cat_names_off + len(cat_names)
    h = b'XGSF' + struct.pack('<HHHIIB', 0, 42, 0, 0, 0, 3)
    h += struct.pack('<HHHHHHH', len(CATEGORIES), 1, 0, 0, 0, 0, 0)
    h += struct.pack('<11I', cats_off, vars_off, 0, 0, 0, 0, cat_names_off, var_names_off, 0, 0, 0)
    assert len(h) == head
    return h + cats + var + cat_names + var_names


def wave_bank(name, seconds=0.1, rate=22050):
    data = bytes(int(rate * seconds) * 2)                    # 16-bit mono silence
    fmt = 0 | (1 << 2) | (rate << 5) | (2 << 23) | (1 << 31)  # PCM, 1 channel, rate, block align 2, 16 bits
    bank_off, meta_off, play_off = 52, 52 + 96, 2048
    bank = struct.pack('<ii', 0, 1) + name.encode().ljust(64, b'\0') + struct.pack('<iiiiii', 24, 64, 2048, 0, 0, 0)
    meta = struct.pack('<iIiiii', 0, fmt & 0xFFFFFFFF, 0, len(data), 0, 0)
    segs = [(bank_off, len(bank)), (meta_off, len(meta)), (0, 0), (0, 0), (play_off, len(data))]
    h = b'WBND' + struct.pack('<ii', 46, 44) + b''.join(struct.pack('<ii', o, l) for o, l in segs)
    out = h + bank + meta
    return out + bytes(play_off - len(out)) + data


def sound_bank(bank_name, cues, category):
    names = b''.join(c.encode() + b'\0' for c in cues)
    head = 74
    wb_off = head
    wb = bank_name.encode().ljust(64, b'\0')
    names_off = wb_off + len(wb)
    cues_off = names_off + len(names)
    sound_off = cues_off + 5 * len(cues)
    simple = b''.join(struct.pack('<BI', 0, sound_off) for _ in cues)
    # One simple sound for all cues: track 0 of wave bank 0, in the bank's category.
    sound = struct.pack('<BHBhBHHB', 0, CATEGORIES.index(category), ZERO_DB, 0, 0, 0, 0, 0)
    h = b'SDBK' + struct.pack('<HHHIIB', 0, 43, 0, 0, 0, 1)
    h += struct.pack('<HHHHBHHH', len(cues), 0, 0, len(cues), 1, 1, len(names), 0)
    h += struct.pack('<10I', cues_off, 0, names_off, 0, 0, 0, wb_off, 0, 0, sound_off)
    assert len(h) == head
    return h + wb + names + simple + sound


files = {
    'CometAudio.xgs': settings(),
    'EffectsWaveBank.xwb': wave_bank('EffectsWaveBank'),
    'MusicWaveBank.xwb': wave_bank('MusicWaveBank'),
    'EffectsSoundBank.xsb': sound_bank('EffectsWaveBank', EFFECT_CUES, 'Effects'),
    'MusicSoundBank.xsb': sound_bank('MusicWaveBank', MUSIC_CUES, 'Music'),
}
for n, b in files.items():
    open(n, 'wb').write(b)
