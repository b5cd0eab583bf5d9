#!/bin/bash
# ./start.sh service|app|updater - runs one program of the suite under Mono from its build output (builds
# nothing: run `dotnet build IntegrationSuite.slnx` first). app and updater start the web service
# stand-in (stubs/IntegrationService) in the background when nothing answers on its port.
cd "$(dirname "$0")"
export MONO_IOMAP=all
SVC=stubs/IntegrationService/bin/Debug/net48
URL=http://localhost:8765/IntegrationService/
DIR=001_IntegrationApp/bin/Debug/net48
case "$1" in
  service) cd $SVC && exec mono IntegrationService.exe "${@:2}" ;;
  app) EXE=IntegrationApp.exe ;;
  updater) EXE=IntegrationAppUpdater.exe; [ -f $DIR/$EXE ] || DIR=002_IntegrationAppUpdater/bin/Debug/net48 ;;
  *) echo "usage: $0 service|app|updater"; exit 1 ;;
esac
if [ -z "$DISPLAY" ]; then Xvfb :99 >/dev/null 2>&1 & export DISPLAY=:99; sleep 1; fi
if ! curl -s -m 2 -o /dev/null $URL; then
  (cd $SVC && nohup mono IntegrationService.exe >> service.log 2>&1 &)
  for i in $(seq 20); do curl -s -m 1 -o /dev/null $URL && break; sleep 0.5; done
fi
cd $DIR && exec mono $EXE
