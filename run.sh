#!/usr/bin/env bash
# Starts AutoUpdateApp under Mono, with the Windows Update Agent stand-in from stubs/.
set -e
cd "$(dirname "$0")"
exe=src/bin/Debug/net48/AutoUpdateApp.exe
if [ ! -f "$exe" ] || [ -n "$(find src stubs -name '*.cs*' -newer "$exe")" ]; then
    dotnet build src >/dev/null
fi
settings="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/internet settings"
if [ ! -f "$settings/values.xml" ]; then
    mkdir -p "$settings"
    cp stubs/internet-settings.xml "$settings/values.xml"
fi
if [ -z "$WUAPI_CATALOG" ]; then
    export WUAPI_CATALOG="${TMPDIR:-/tmp}/autoupdateapp-catalog.xml"
    [ -f "$WUAPI_CATALOG" ] || cp stubs/WUApiLib/updates.xml "$WUAPI_CATALOG"
fi
exec mono "$exe" "$@"
