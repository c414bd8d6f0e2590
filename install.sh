#!/usr/bin/env bash
# Installs what the editor needs here from Debian's packages: Mono with Windows Forms, Xvfb for
# a machine without a display, and setxkbmap for the keyboard helpers' stand-ins.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
cd "$(dirname "$0")"
apt-get update -q
apt-get install -y -q mono-devel libmono-system-windows-forms4.0-cil xvfb xauth x11-xkb-utils
# Mono looks for the panel's \Windows\X.exe at /Windows/X.exe: lead it to the stand-ins.
ln -sfnT "$PWD/stubs/Windows" /Windows
