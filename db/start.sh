#!/usr/bin/env bash
# Installs MariaDB from Debian's packages where it is missing, starts it, and makes the database
# `test` that CTDao.CONNSTR names, its user ctdao (password ctdao) on 127.0.0.1 and the tables of
# db/schema.sql. Running it again does no harm.
set -e
cd "$(dirname "$0")"
if ! dpkg -s mariadb-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
mariadb -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS test CHARACTER SET utf8;
CREATE USER IF NOT EXISTS 'ctdao'@'127.0.0.1' IDENTIFIED BY 'ctdao';
GRANT ALL PRIVILEGES ON test.* TO 'ctdao'@'127.0.0.1';
SQL
mariadb -u root test < schema.sql
