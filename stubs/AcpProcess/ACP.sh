#!/bin/sh
# Launcher of the ACP process stand-in: the add-in finds it in the folder that ACP182_DIR names.
exec dotnet "$(dirname "$0")/bin/AcpProcess.dll" "$@"
