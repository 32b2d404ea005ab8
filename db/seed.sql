-- The default administrator (user admin, password admin); the password is stored as
-- EncryptString.Encrypt(password, EncryptString.passKey), the form the admin login compares.
INSERT INTO SOLLAZO_User (u_id, u_name, u_user, u_pass) VALUES ('676f22d1-e180-4dc8-8f16-8642fefae455', 'admin', 'admin', 'RzmkvBQVIk-_hYjFBVxoNw');
