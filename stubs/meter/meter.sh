#!/usr/bin/env bash
# Starts the stand-in meter (meter.py, a device's stand-in) behind a serial port the program lists.
# Usage: stubs/meter/meter.sh TYPE CSV [PORT]    TYPE: 8400 or 8430; PORT: /dev/ttyUSB0 unless given.
# socat makes a pseudo-terminal pair: PORT for the program, the other end for the meter. Both run in
# the background until killed (kill $(cat /tmp/renmemex-meter.pids)).
set -eu
type=$1 csv=$2 port=${3:-/dev/ttyUSB0}
far=/tmp/renmemex-meter-$(basename "$port")
socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$far" &
socat_pid=$!
for _ in $(seq 50); do [ -e "$port" ] && [ -e "$far" ] && break; sleep 0.1; done
python3 "$(dirname "$0")/meter.py" "$type" "$csv" "$far" &
echo "$socat_pid $!" >> /tmp/renmemex-meter.pids
echo "meter $type with $(($(grep -vc '^#' "$csv") - 1)) records on $port"
