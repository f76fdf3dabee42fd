#!/usr/bin/env bash
# Starts the SQL Server stand-in: a private MariaDB server on 127.0.0.1 with sql_mode=MSSQL,
# then creates the database eXBace and loads its schema. Safe to run again.
set -e
dir=/tmp/exbace-mariadb
sock=$dir/mariadb.sock
cd "$(dirname "$0")"
mkdir -p "$dir"
cat > "$dir/my.cnf" <<CNF
[mariadbd]
user=root
datadir=$dir/data
socket=$sock
pid-file=$dir/mariadb.pid
port=3307
bind-address=127.0.0.1
skip-log-bin
sql_mode=MSSQL
lower_case_table_names=1
CNF
if ! mariadb -S "$sock" -uroot -e 'select 1' >/dev/null 2>&1; then
  [ -d "$dir/data/mysql" ] || mariadb-install-db --defaults-file="$dir/my.cnf" --auth-root-authentication-method=normal --skip-test-db >/dev/null
  mariadbd --defaults-file="$dir/my.cnf" >"$dir/mariadb.log" 2>&1 &
  for i in $(seq 60); do mariadb -S "$sock" -uroot -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -S "$sock" -uroot -e "CREATE DATABASE IF NOT EXISTS eXBace; CREATE USER IF NOT EXISTS 'exbace'@'127.0.0.1' IDENTIFIED BY 'exbace'; GRANT ALL ON eXBace.* TO 'exbace'@'127.0.0.1'"
mariadb -S "$sock" -uroot exbace < ../002_AppCode/src/App_Data/schema.sql
