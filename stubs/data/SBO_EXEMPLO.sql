-- Fictional stand-in SAP Business One database: the company database SBO_EXEMPLO.
-- Every company, tax number, person and address here is made up (the municipality codes are
-- IBGE codes, stored as text in OCNT.Code as the library's joins expect).
-- Only the tables and columns that LicenseControlLib reads are present, under SAP's names.
-- There is no licence table: the library creates it (e.g. EXM_License) on first use.

-- Company details (head office): one row.
CREATE TABLE OADM (
    Code        int NOT NULL PRIMARY KEY,
    CompnyName  nvarchar(100) NULL,
    TaxIdNum    nvarchar(32) NULL,   -- CNPJ of the head office
    RevOffice   nvarchar(32) NULL,   -- CPF, when the company is a person
    Country     nvarchar(3) NULL
);
INSERT INTO OADM (Code, CompnyName, TaxIdNum, RevOffice, Country)
VALUES (1, 'Exemplo Comércio de Peças Ltda', '11.222.333/0001-81', NULL, 'BR');

-- Head office address.
CREATE TABLE ADM1 (
    Code    int NOT NULL PRIMARY KEY,
    State   nvarchar(3) NULL,
    County  nvarchar(100) NULL       -- OCNT.Code
);
INSERT INTO ADM1 (Code, State, County) VALUES (1, 'RJ', '3304557');

-- Counties (municipalities).
CREATE TABLE OCNT (
    AbsId   int NOT NULL PRIMARY KEY,
    Code    nvarchar(10) NOT NULL,
    Name    nvarchar(100) NULL,
    State   nvarchar(3) NULL,
    Country nvarchar(3) NULL
);
INSERT INTO OCNT (AbsId, Code, Name, State, Country) VALUES
    (1, '3304557', 'Rio de Janeiro', 'RJ', 'BR'),
    (2, '3550308', 'São Paulo', 'SP', 'BR'),
    (3, '4106902', 'Curitiba', 'PR', 'BR'),
    (4, '3106200', 'Belo Horizonte', 'MG', 'BR'),
    (5, '4314902', 'Porto Alegre', 'RS', 'BR');

-- Branches: two with their own CNPJ, one sharing the head office CNPJ, one with a CPF only.
CREATE TABLE OBPL (
    BPLId     int NOT NULL PRIMARY KEY,
    BPLName   nvarchar(100) NULL,
    TaxIdNum  nvarchar(32) NULL,     -- CNPJ
    RevOffice nvarchar(32) NULL,     -- CPF
    Country   nvarchar(3) NULL,
    State     nvarchar(3) NULL,
    County    nvarchar(100) NULL     -- OCNT.Code
);
INSERT INTO OBPL (BPLId, BPLName, TaxIdNum, RevOffice, Country, State, County) VALUES
    (1, 'Filial São Paulo',     '11.222.333/0002-62', NULL,             'br', 'SP', '3550308'),
    (2, 'Filial Curitiba',      '11.222.333/0003-43', NULL,             'br', 'PR', '4106902'),
    (3, 'Matriz Rio de Janeiro', '11.222.333/0001-81', NULL,            NULL, 'RJ', '3304557'),
    (4, 'Produtor Rural BH',    NULL,                 '987.654.321-00', 'br', 'MG', '3106200');

-- Departments.
CREATE TABLE OUDP (
    Code    int NOT NULL PRIMARY KEY,
    Name    nvarchar(20) NULL,
    Remarks nvarchar(100) NULL
);
INSERT INTO OUDP (Code, Name, Remarks) VALUES
    (-2, 'Geral', 'Departamento padrão'),
    (1, 'Vendas', 'Equipe comercial');

-- Users: a super user, an ordinary user and the B1i service account.
CREATE TABLE OUSR (
    USERID     int NOT NULL PRIMARY KEY,
    USER_CODE  nvarchar(25) NOT NULL,
    U_NAME     nvarchar(155) NULL,
    SUPERUSER  char(1) NULL,         -- 'Y' or 'N'
    Department int NULL              -- OUDP.Code
);
INSERT INTO OUSR (USERID, USER_CODE, U_NAME, SUPERUSER, Department) VALUES
    (1, 'manager',  'Gerente do Sistema', 'Y', -2),
    (2, 'vendedor', 'Vendedor Exemplo',   'N', 1),
    (3, 'B1i',      'B1i',                'N', NULL);

-- Company version (SAP Business One 10.0 numbering).
CREATE TABLE CINF (
    Version int NULL
);
INSERT INTO CINF (Version) VALUES (1000190);
