-- Stand-in for the outside CCMS sign-in database (not available here): a plain schema of users,
-- apps and access, with the eight stored functions NORTENO's CcmsRepository calls, and a few
-- sample users (password "secret") for the tests. Passwords are kept as SHA-256 of salt + password.
DROP TABLE IF EXISTS ccms_user_app_access, ccms_apps, ccms_users;

CREATE TABLE ccms_users (
  uuid CHAR(36) PRIMARY KEY,
  user_name VARCHAR(100) NOT NULL UNIQUE,
  salt VARCHAR(36) NOT NULL,
  password_hash CHAR(64) NOT NULL,
  locked TINYINT NOT NULL DEFAULT 0,
  failed_attempts INT NOT NULL DEFAULT 0
);

CREATE TABLE ccms_apps (
  uuid CHAR(36) PRIMARY KEY,
  name VARCHAR(100) NOT NULL
);

CREATE TABLE ccms_user_app_access (
  user_uuid CHAR(36) NOT NULL,
  app_uuid CHAR(36) NOT NULL,
  PRIMARY KEY (user_uuid, app_uuid)
);

INSERT INTO ccms_apps VALUES ('app-1', 'Orders'), ('app-2', 'Payroll');
INSERT INTO ccms_users (uuid, user_name, salt, password_hash, locked) VALUES
  ('u-anna', 'anna', 's1', SHA2(CONCAT('s1', 'secret'), 256), 0),
  ('u-bob', 'bob', 's2', SHA2(CONCAT('s2', 'secret'), 256), 0),
  ('u-carol', 'carol', 's3', SHA2(CONCAT('s3', 'secret'), 256), 1),
  ('u-dave', 'dave', 's4', SHA2(CONCAT('s4', 'secret'), 256), 0);
INSERT INTO ccms_user_app_access VALUES ('u-anna', 'app-1'), ('u-bob', 'app-1'), ('u-carol', 'app-1');

DROP FUNCTION IF EXISTS FN_CCMS_USER_HAS_ACCESS_TO_APP;
DROP FUNCTION IF EXISTS FN_CCMS_LOGIN_VALIDATE_USER;
DROP FUNCTION IF EXISTS FN_CCMS_LOGIN_CHANGE_PW;
DROP FUNCTION IF EXISTS FN_CCMS_USER_LOGIN;
DROP FUNCTION IF EXISTS FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT;
DROP FUNCTION IF EXISTS FN_CCMS_USER_IS_LOCKED;
DROP FUNCTION IF EXISTS FN_CCMS_USER_LOCK_ACCOUNT;
DROP FUNCTION IF EXISTS FN_CCMS_USER_RESET_PASSWORD;

DELIMITER //

CREATE FUNCTION FN_CCMS_USER_HAS_ACCESS_TO_APP(p_app_uuid CHAR(36), p_user_name VARCHAR(100)) RETURNS TINYINT
READS SQL DATA
RETURN EXISTS (SELECT 1 FROM ccms_user_app_access a JOIN ccms_users u ON u.uuid = a.user_uuid
               WHERE a.app_uuid = p_app_uuid AND u.user_name = p_user_name)//

CREATE FUNCTION FN_CCMS_LOGIN_VALIDATE_USER(p_user_uuid CHAR(36), p_password VARCHAR(255)) RETURNS TINYINT
READS SQL DATA
RETURN EXISTS (SELECT 1 FROM ccms_users WHERE uuid = p_user_uuid AND locked = 0
               AND password_hash = SHA2(CONCAT(salt, p_password), 256))//

CREATE FUNCTION FN_CCMS_LOGIN_CHANGE_PW(p_user_uuid CHAR(36), p_old VARCHAR(255), p_new VARCHAR(255)) RETURNS VARCHAR(100)
MODIFIES SQL DATA
BEGIN
  DECLARE v_salt VARCHAR(36) DEFAULT UUID();
  IF NOT EXISTS (SELECT 1 FROM ccms_users WHERE uuid = p_user_uuid) THEN RETURN 'User not found'; END IF;
  IF NOT FN_CCMS_LOGIN_VALIDATE_USER(p_user_uuid, p_old) THEN RETURN 'Old password does not match'; END IF;
  UPDATE ccms_users SET salt = v_salt, password_hash = SHA2(CONCAT(v_salt, p_new), 256) WHERE uuid = p_user_uuid;
  RETURN 'Password changed';
END//

CREATE FUNCTION FN_CCMS_USER_LOGIN(p_app_uuid CHAR(36), p_user_name VARCHAR(100), p_password VARCHAR(255)) RETURNS VARCHAR(100)
READS SQL DATA
BEGIN
  DECLARE v_uuid CHAR(36);
  DECLARE v_locked TINYINT;
  SELECT uuid, locked INTO v_uuid, v_locked FROM ccms_users WHERE user_name = p_user_name;
  IF v_uuid IS NULL THEN RETURN 'Unknown user'; END IF;
  IF v_locked THEN RETURN 'Account is locked'; END IF;
  IF NOT FN_CCMS_LOGIN_VALIDATE_USER(v_uuid, p_password) THEN RETURN 'Wrong password'; END IF;
  IF NOT FN_CCMS_USER_HAS_ACCESS_TO_APP(p_app_uuid, p_user_name) THEN RETURN 'No access to this application'; END IF;
  RETURN v_uuid;
END//

CREATE FUNCTION FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT(p_user_name VARCHAR(100)) RETURNS TINYINT
MODIFIES SQL DATA
BEGIN
  UPDATE ccms_users SET failed_attempts = failed_attempts + 1, locked = (locked OR failed_attempts >= 3)
  WHERE user_name = p_user_name;
  RETURN ROW_COUNT() > 0;
END//
-- (MariaDB assigns left to right, so the lock test above reads the count already raised.)

CREATE FUNCTION FN_CCMS_USER_IS_LOCKED(p_user_name VARCHAR(100)) RETURNS TINYINT
READS SQL DATA
RETURN EXISTS (SELECT 1 FROM ccms_users WHERE user_name = p_user_name AND locked = 1)//

CREATE FUNCTION FN_CCMS_USER_LOCK_ACCOUNT(p_user_name VARCHAR(100)) RETURNS TINYINT
MODIFIES SQL DATA
BEGIN
  UPDATE ccms_users SET locked = 1 WHERE user_name = p_user_name;
  RETURN EXISTS (SELECT 1 FROM ccms_users WHERE user_name = p_user_name);
END//

CREATE FUNCTION FN_CCMS_USER_RESET_PASSWORD(p_user_name VARCHAR(100)) RETURNS TINYINT
MODIFIES SQL DATA
BEGIN
  UPDATE ccms_users SET locked = 0, failed_attempts = 0 WHERE user_name = p_user_name;
  RETURN EXISTS (SELECT 1 FROM ccms_users WHERE user_name = p_user_name);
END//

DELIMITER ;
