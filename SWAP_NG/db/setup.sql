-- The SWAP_NG ET database (Data/IMYSQLDB.cs): reader reads, editor builds and fills the tables
-- (the program creates them itself). Run as root: mariadb < SWAP_NG/db/setup.sql
CREATE DATABASE IF NOT EXISTS et_toolbox;

CREATE USER IF NOT EXISTS 'reader'@'localhost' IDENTIFIED BY 'reader-pw';
CREATE USER IF NOT EXISTS 'reader'@'127.0.0.1' IDENTIFIED BY 'reader-pw';
GRANT SELECT ON et_toolbox.* TO 'reader'@'localhost', 'reader'@'127.0.0.1';

CREATE USER IF NOT EXISTS 'editor'@'localhost' IDENTIFIED BY 'editor-pw';
CREATE USER IF NOT EXISTS 'editor'@'127.0.0.1' IDENTIFIED BY 'editor-pw';
GRANT SELECT, INSERT, DELETE, CREATE, LOCK TABLES ON et_toolbox.* TO 'editor'@'localhost', 'editor'@'127.0.0.1';
