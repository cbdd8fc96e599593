#!/bin/bash
# Starts MariaDB (if not running) and creates the test database and user the tests log in with.
service mariadb start >/dev/null 2>&1 || (mysqld_safe --user=mysql >/dev/null 2>&1 &)
for i in $(seq 1 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
mysql -e "CREATE DATABASE IF NOT EXISTS selnodex; CREATE USER IF NOT EXISTS 'selnodex'@'localhost' IDENTIFIED BY 'selnodex'; CREATE USER IF NOT EXISTS 'selnodex'@'127.0.0.1' IDENTIFIED BY 'selnodex'; GRANT ALL ON selnodex.* TO 'selnodex'@'localhost'; GRANT ALL ON selnodex.* TO 'selnodex'@'127.0.0.1'; FLUSH PRIVILEGES;"
