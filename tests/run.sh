#!/usr/bin/env bash
# The test command: installs what the tests need (Debian), starts their servers on this machine,
# builds NORTENO, its tests and the example, and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
export DEBIAN_FRONTEND=noninteractive
PACKAGES="mono-devel libgdiplus xvfb xauth fonts-dejavu-core mariadb-server vsftpd openssl python3"
if ! dpkg -s $PACKAGES >/dev/null 2>&1; then
  apt-get update -qq && apt-get install -y -qq $PACKAGES >/dev/null
fi

STATE=/tmp/norteno-test
mkdir -p $STATE/www
export NORTENO_MYSQL="${NORTENO_MYSQL:-Server=127.0.0.1;Port=3306;Database=norteno_test;Uid=norteno;Pwd=norteno;SslMode=none}"
export NORTENO_HTTP_PORT="${NORTENO_HTTP_PORT:-18081}" NORTENO_WWW=$STATE/www
export NORTENO_CHAT_PORT="${NORTENO_CHAT_PORT:-18082}" NORTENO_UPLOAD_PORT="${NORTENO_UPLOAD_PORT:-18083}"
export NORTENO_UPLOAD_ROOT=$STATE/uploads NORTENO_FTP_PORT="${NORTENO_FTP_PORT:-18021}" NORTENO_FTP_ROOT=$STATE/ftp

# MariaDB with the test database and the CCMS stand-in schema
if ! mysqladmin ping --silent 2>/dev/null; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mysql_install_db --user=mysql >/dev/null
  (mysqld_safe --user=mysql --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping --silent 2>/dev/null && break; sleep 1; done
fi
mysql -uroot <<SQL
DROP DATABASE IF EXISTS norteno_test;
CREATE DATABASE norteno_test;
CREATE USER IF NOT EXISTS 'norteno'@'%' IDENTIFIED BY 'norteno';
CREATE USER IF NOT EXISTS 'norteno'@'localhost' IDENTIFIED BY 'norteno';
GRANT ALL ON norteno_test.* TO 'norteno'@'%';
GRANT ALL ON norteno_test.* TO 'norteno'@'localhost';
SQL
mysql -uroot norteno_test < stubs/ccms.sql

# vsftpd: plain FTP and explicit FTPS for a test account
id nortenoftp >/dev/null 2>&1 || useradd -m nortenoftp
echo 'nortenoftp:nortenoftp' | chpasswd
rm -rf $NORTENO_FTP_ROOT && mkdir -p $NORTENO_FTP_ROOT && chown nortenoftp $NORTENO_FTP_ROOT
[ -f $STATE/ftp.pem ] || openssl req -x509 -nodes -newkey rsa:2048 -days 365 -subj /CN=localhost -keyout $STATE/ftp.pem -out $STATE/ftp.pem 2>/dev/null
mkdir -p /var/run/vsftpd/empty
cat > $STATE/vsftpd.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=$NORTENO_FTP_PORT
background=NO
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_root=$NORTENO_FTP_ROOT
chroot_local_user=YES
allow_writeable_chroot=YES
pasv_enable=YES
pasv_min_port=18100
pasv_max_port=18200
seccomp_sandbox=NO
ssl_enable=YES
allow_anon_ssl=NO
force_local_logins_ssl=NO
force_local_data_ssl=NO
require_ssl_reuse=NO
strict_ssl_read_eof=NO
rsa_cert_file=$STATE/ftp.pem
rsa_private_key_file=$STATE/ftp.pem
pam_service_name=vsftpd
CONF
pkill -f "vsftpd $STATE" 2>/dev/null || true
(vsftpd $STATE/vsftpd.conf >/dev/null 2>&1 &)

# A plain file server, the stand-in chat hub and the stand-in upload API
pkill -f "http.server $NORTENO_HTTP_PORT" 2>/dev/null || true
pkill -f "stubs/chat_hub.py" 2>/dev/null || true
pkill -f "stubs/upload_api.py" 2>/dev/null || true
(python3 -m http.server $NORTENO_HTTP_PORT --bind 127.0.0.1 --directory $NORTENO_WWW >/dev/null 2>&1 &)
(python3 stubs/chat_hub.py $NORTENO_CHAT_PORT >$STATE/chat_hub.log 2>&1 &)
(python3 stubs/upload_api.py $NORTENO_UPLOAD_PORT $NORTENO_UPLOAD_ROOT >$STATE/upload_api.log 2>&1 &)

dotnet build tests/NORTENO.Tests -c Release -nologo -v q
[ -d examples ] && dotnet build examples/Example -c Release -nologo -v q
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" mono ${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
  tests/NORTENO.Tests/bin/Release/net48/NORTENO.Tests.dll -parallel none -noshadow
