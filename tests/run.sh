#!/usr/bin/env bash
# Compila o programa e os testes e roda os testes com o runner do xunit sob o mono (precisa de DISPLAY).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build DalleRex.Tests.csproj -nologo -v q
export MONO_IOMAP=all
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  bin/Debug/net48/DalleRex.Tests.dll -parallel none -noshadow "$@"
