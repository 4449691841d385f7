-- Schema of Scad_base.mdb: the user, the user's last port, and the stored port settings
-- (indexes decoded by refresh_port_ASCII).
CREATE TABLE Config (na TEXT, par TEXT);
CREATE TABLE login (name TEXT, lastcom TEXT);
CREATE TABLE Comconfig (name TEXT, com TEXT, V INTEGER, parity INTEGER, bit_ INTEGER, stopbit INTEGER, protocol INTEGER);
INSERT INTO Config VALUES ('user', 'Оператор');
INSERT INTO login VALUES ('Оператор', '');
