-- Central tables of SELNODEX (pb.txt TIPB:mysql), with the columns its SQL uses.
-- Values travel as text both ways, so the point fields are varchar.
CREATE TABLE IF NOT EXISTS clienti (
  id_client int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  denumire varchar(100), harta varchar(50), adresa varchar(255),
  x varchar(30), y varchar(30), d varchar(30), t varchar(30),
  detalii text, tip varchar(100), lat varchar(30), lon varchar(30),
  P1 varchar(255), P2 varchar(255), P3 varchar(255), P4 varchar(255), P5 varchar(255),
  P6 varchar(255), P7 varchar(255), P8 varchar(255), P9 varchar(255), P10 varchar(255),
  up varchar(255), firma varchar(100), lastmod datetime, drepturi text, programe text,
  REZ1 varchar(255), REZ2 varchar(255), REZ3 varchar(255), REZ4 varchar(255), REZ5 varchar(255)
);
CREATE TABLE IF NOT EXISTS proprietati (numar varchar(10), denumire varchar(100), tip varchar(100), firma varchar(100));
CREATE TABLE IF NOT EXISTS puncte_definite (denumire varchar(100), cod_imagine varchar(20), firma varchar(100));
CREATE TABLE IF NOT EXISTS grupuri (denumire varchar(100), firma varchar(100));
CREATE TABLE IF NOT EXISTS programe (denumire varchar(100), firma varchar(100));
CREATE TABLE IF NOT EXISTS geozone (denumire varchar(100), harta varchar(50), tip varchar(20), firma varchar(100));
