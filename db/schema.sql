create table if not exists zonas (idzona int primary key, descripcion text);
create table if not exists empresa (idempresa int primary key, razonsocial text, nit text);
create table if not exists clienteventa (nit text primary key, razonsocial text);
