#!/usr/bin/env python3
"""Stand-in for the power meter (a device), on the far end of a pseudo-terminal pair.

Usage: meter.py TYPE CSV PTY   (TYPE 8400 or 8430)
It answers the program's requests as the meter's protocol has them: its type, its record count
(the CSV's rows) and, for a read of begin..end (1-based), one record frame per row, then the stop
frame. Each CSV row holds a time and the readings as the grid shows them (230.5V, 1.234A, 50.00Hz,
283.5W, 300.1VA, +0.95, OL), which are encoded back into raw value, decimals and unit code.
"""
import csv
import os
import sys

TYPES = {'8400': 0x20D0, '8430': 0x20EE}
UNITS = {'U': {'V': 2}, 'I': {'A': 2}, 'F': {'Hz': 2},
         'P': {'mW': 1, 'W': 2, 'kW': 3}, 'S': {'mVA': 1, 'VA': 2, 'kVA': 3}}
# the record frame's order of readings, each 4 bytes from index 12
ORDER = [k + c for k in ('U', 'I', 'F', 'P', 'S', 'PF') for c in '123']


def crc8(data):
    """CRC-8/MAXIM: reflected 0x8C, init 0, no final xor."""
    crc = 0
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8C if crc & 1 else crc >> 1
    return crc


def frame(body):
    """BB, length, body, CRC over all before it, 55."""
    data = bytearray([0xBB, len(body) + 4]) + bytes(body)
    return bytes(data + bytes([crc8(data), 0x55]))


def reading(kind, text):
    """'230.5V' -> raw 2305, 1 decimal, unit code; '+0.95' -> 95, 2, 01; 'OL' -> 9999, 0, 02."""
    if text == '':
        return [0, 0, 0, 0]
    if text == 'OL':
        raw, decimals, code = 9999, 0, 2
    else:
        if kind == 'PF':
            code, number = {'+': 1, '-': 2}[text[0]], text[1:]
        else:
            number = text.rstrip('kmVAHzW')
            code = UNITS[kind][text[len(number):]]
        decimals = len(number.split('.')[1]) if '.' in number else 0
        raw = int(number.replace('.', ''))
    return [raw >> 8, raw & 0xFF, decimals, code]


def record(sno, row):
    date, clock = row['Time'].split(' ')
    y, mo, d = (int(x) for x in date.split('-'))
    h, mi, s = (int(x) for x in clock.split(':'))
    body = [0x33, sno >> 16 & 0xFF, sno >> 8 & 0xFF, sno & 0xFF, y - 2000, mo, d, h, mi, s]
    for name in ORDER:
        body += reading(name[:-1], row.get(name) or '')
    return frame(body)


def main():
    meter_type, csv_path, pty = sys.argv[1:4]
    with open(csv_path, newline='') as f:
        rows = list(csv.DictReader(line for line in f if not line.startswith('#')))
    fd = os.open(pty, os.O_RDWR | os.O_NOCTTY)
    pending = b''
    while True:
        pending += os.read(fd, 256)
        while pending:
            start = pending.find(b'\xAA')
            if start < 0 or len(pending) < start + 2:
                pending = pending[start:] if start >= 0 else b''
                break
            pending = pending[start:]
            length = pending[1]
            if len(pending) < length:
                break
            request, pending = pending[:length], pending[length:]
            if length < 4 or request[-1] != 0x55 or crc8(request[:-2]) != request[-2]:
                continue
            command = request[2]
            if command == 0x11:
                t = TYPES[meter_type]
                os.write(fd, frame([0x11, t >> 8, t & 0xFF, 0]))
            elif command == 0x22:
                n = len(rows)
                os.write(fd, frame([0x22, n >> 16 & 0xFF, n >> 8 & 0xFF, n & 0xFF]))
            elif command == 0x33 and length == 11:
                begin = int.from_bytes(request[3:6], 'big')
                end = int.from_bytes(request[6:9], 'big')
                for sno in range(max(begin, 1), min(end, len(rows)) + 1):
                    os.write(fd, record(sno, rows[sno - 1]))
                os.write(fd, frame([0x44, 0, 0, 0]))


if __name__ == '__main__':
    main()
