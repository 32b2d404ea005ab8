#!/bin/bash
# Builds the program and the SQL Server stand-in, then runs all tests under Mono.
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q
dotnet build tests/Tests.csproj -nologo -v q
PACKAGES=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Debug/net48/OE.Tests.dll -parallel none "$@"
