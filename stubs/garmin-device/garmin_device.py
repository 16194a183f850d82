#!/usr/bin/env python3
"""Stand-in for a Garmin GPS unit on a serial link (a plain device, no receiver behind it).

It sits on a pseudo-terminal that it opens and prints (point COMn of the coredll stand-in at it,
e.g. COM1=/dev/pts/5, or at the --link path), and answers the link protocol as Ixrinex.Gps/src/Garmin.cs
speaks it, at any speed:
  - a packet is DLE, id, size, that many data bytes, checksum, DLE, ETX; a checksum equal to DLE
    comes twice; the checksum is as Garmin.cs computes it. A good packet (other than an ACK) is
    answered with ACK (DLE 06 02 id 00 ..), a bad one with NAK (15);
  - command 0x0a with 7 (waypoints) or 4 (routes): ACK, then a records packet (1b) with the count;
    each ACK that follows gets the next record: waypoints as 23 packets, routes as a 1d header
    and its 1e waypoints. A NAK gets the last record again;
  - it keeps the waypoints (23) it is sent by their 6-byte ident, and each route header (1d) with
    the route waypoints (1e) after it by its number (first data byte), and sends them back as they
    came. What it sends has each DLE in data and checksum doubled.
It keeps them in memory while it runs. Usage: garmin_device.py [--link PATH]
"""
import os
import select
import sys
import tty

DLE, ETX, ACK, NAK = 0x10, 0x03, 0x06, 0x15
COMMAND, RECORDS, RTE_HDR, RTE_WPT, WPT = 0x0A, 0x1B, 0x1D, 0x1E, 0x23


def checksum(raw):
    """Garmin.cs CalcCheckSum: every byte from the id on."""
    return (0x100 - sum(raw) % 0x100) % 0x100


def packet(pid, data):
    out = bytearray([DLE, pid, len(data)])
    for b in bytes(data) + bytes([-(pid + len(data) + sum(data)) & 0xFF]):
        out += bytes([b, b]) if b == DLE else bytes([b])
    return bytes(out + bytes([DLE, ETX]))


class Device:
    def __init__(self, fd):
        self.fd, self.buf, self.queue, self.last = fd, bytearray(), [], None
        self.waypoints, self.routes, self.route = {}, {}, None

    def send(self, data):
        os.write(self.fd, data)

    def received(self, data):
        self.buf += data
        while True:
            start = self.buf.find(DLE)
            if start < 0:
                self.buf.clear()
                return
            del self.buf[:start]
            if len(self.buf) < 3:
                return
            if self.buf[1] in (DLE, ETX):
                del self.buf[:1]
                continue
            end = 3 + self.buf[2]
            if len(self.buf) < end + 3:
                return
            tail = end + 1
            if self.buf[end] == DLE and self.buf[tail:tail + 2] != bytes([DLE, ETX]):
                tail += 1
                if len(self.buf) < tail + 2:
                    return
            pid, data = self.buf[1], bytes(self.buf[3:end])
            good = (self.buf[tail:tail + 2] == bytes([DLE, ETX])
                    and checksum(self.buf[1:end]) == self.buf[end])
            del self.buf[:tail + 2 if good else 1]
            if not good:
                self.send(packet(NAK, [pid, 0]))
            else:
                self.handle(pid, data)

    def handle(self, pid, data):
        if pid == ACK:
            if self.queue:
                self.last = self.queue.pop(0)
                self.send(self.last)
            return
        if pid == NAK:
            if self.last:
                self.send(self.last)
            return
        reply = packet(ACK, [pid, 0])
        if pid == COMMAND and data[:1] in (b"\x07", b"\x04"):
            if data[0] == 7:
                self.queue = [packet(WPT, w) for w in self.waypoints.values()]
            else:
                self.queue = [packet(RTE_WPT if i else RTE_HDR, r)
                              for route in self.routes.values() for i, r in enumerate(route)]
            count = len(self.queue)
            reply += packet(RECORDS, [count & 0xFF, count >> 8])
        elif pid == WPT:
            self.waypoints[data[:6]] = data
        elif pid == RTE_HDR:
            self.route = self.routes[data[:1]] = [data]
        elif pid == RTE_WPT and self.route is not None:
            self.route.append(data)
        self.send(reply)


def main():
    master, slave = os.openpty()
    tty.setraw(slave)  # the slave stays open here too, so the link survives the program closing it
    path = os.ttyname(slave)
    if len(sys.argv) == 3 and sys.argv[1] == "--link":
        if os.path.lexists(sys.argv[2]):
            os.remove(sys.argv[2])
        os.symlink(path, sys.argv[2])
    print(path, flush=True)
    device = Device(master)
    while True:
        select.select([master], [], [])
        device.received(os.read(master, 1024))


if __name__ == "__main__":
    main()
