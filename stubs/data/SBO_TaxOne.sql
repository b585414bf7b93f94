-- Fictional stand-in SAP Business One database: SBO_TaxOne, the tax add-on's database, of which
-- LicenseControlLib reads the legal entities (Entidade) of each company database.
-- Every company and CNPJ is made up; Municipio is the IBGE code found in the company's OCNT.Code.
CREATE TABLE Entidade (
    Id           int NOT NULL PRIMARY KEY,
    CNPJ         nvarchar(32) NULL,
    RazaoSocial  nvarchar(150) NULL,
    NomeFantasia nvarchar(150) NULL,
    UF           nvarchar(2) NULL,
    Municipio    int NULL,
    CompanyDb    nvarchar(100) NULL
);
INSERT INTO Entidade (Id, CNPJ, RazaoSocial, NomeFantasia, UF, Municipio, CompanyDb) VALUES
    (1, '11.222.333/0001-81', 'Exemplo Comércio de Peças Ltda', 'Exemplo Peças',    'RJ', 3304557, 'SBO_EXEMPLO'),
    (2, '44.555.666/0001-81', 'Exemplo Serviços Técnicos Ltda', 'Exemplo Serviços', 'SP', 3550308, 'SBO_EXEMPLO'),
    (3, '77.888.999/0001-81', 'Outra Indústria de Móveis S.A.', 'Outra Móveis',     'RS', 4314902, 'SBO_OUTRA');
