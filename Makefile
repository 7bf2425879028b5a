# `make` builds both tools, the stand-ins in stubs/ and the tests; `make test` also runs the tests.
PACKAGES = $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)
RUNNER = $(PACKAGES)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

build:
	dotnet build CaldaRexTools.slnx
	mkdir -p stubs/bin
	cc -o stubs/bin/SimSocketMonitoringServer.exe stubs/outside_program.c
	cp stubs/bin/SimSocketMonitoringServer.exe stubs/bin/Wireshark.exe

test: build
	MONO_IOMAP=all xvfb-run -a mono $(RUNNER) tests/bin/Debug/net48/CaldaRexTools.Tests.dll

.PHONY: build test
