#!/usr/bin/env bash
# Installs what a fresh machine lacks, starts the database stand-in, then builds and runs the tests.
set -e
cd "$(dirname "$0")"
for tool in mono mariadbd nginx fastcgi-mono-server4; do
  command -v $tool >/dev/null || missing=1
done
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-complete mariadb-server nginx-light mono-fastcgi-server4
fi
bash stubs/mariadb.sh
dotnet test eXBace.slnx
