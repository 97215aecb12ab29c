#!/usr/bin/env bash
# Writes the demo experiments (DemoExperimentGenerator.cs) into "../Demo Experiments" and the
# experiment template into "../Templates", through
# the program's own services (calculated as on opening). Build Telvimex.LC120.Infrastructure.Library first. Needs mono (mcs).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
lib="$here/../../Telvimex.LC120.Infrastructure.Library/bin/Debug"
tmp="$(mktemp -d)"
trap 'rm -rf "$tmp"' EXIT
cat > "$tmp/Main.cs" <<'CS'
using Telvimex.LC120.Infrastructure.Library.Services;
using Telvimex.LC120.Infrastructure.Shell.Demo;
static class MakeDemoExperiments
{
    static void Main(string[] args)
    {
        DemoExperimentGenerator.WriteAll(new DefaultModelFactoryService(new GlobalConfigurationService()), new Lc96FileHandlerService(), new CalculationService(new CalculationPackageService()), args[0], args[1]);
    }
}
CS
refs=""
for dll in Telvimex.LC120.Core Telvimex.LC120.Infrastructure.Interface Telvimex.LC120.Infrastructure.Library Microsoft.Practices.CompositeUI; do
  refs="$refs -r:$lib/$dll.dll"
done
mcs -nologo -out:"$tmp/make-demo.exe" -r:System.Data.Entity -r:System.Drawing $refs "$here/DemoExperimentGenerator.cs" "$tmp/Main.cs"
cp -r "$lib/Configuration" "$lib/Algorithms" "$tmp/"
MONO_PATH="$lib" mono "$tmp/make-demo.exe" "$here/../Demo Experiments" "$here/../Templates"
ls -l "$here/../Demo Experiments" "$here/../Templates"
