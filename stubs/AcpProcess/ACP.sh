#!/bin/sh
# Launcher of the ACP process stand-in: the add-in finds it in the folder that ACP182_DIR names.
# Its output goes to a log, so that it holds none of the caller's streams open.
exec dotnet "$(dirname "$0")/bin/AcpProcess.dll" "$@" >> "${TMPDIR:-/tmp}/acp-process.log" 2>&1
