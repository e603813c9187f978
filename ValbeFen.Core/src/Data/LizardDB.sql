-- Schema and seed rows of Data/LizardDB.sdb (DB version 2). Every Parse of the data layer reads
-- SELECT * by column position: keep the column order. Dates are DateTime.Ticks, booleans 0/1.
-- Text codes in the catalogues (CodTitolo, TitoloDescrizione, CodiceSezione, CodiceCampoRichiesto,
-- CodiceNome, CodiceDescrizioneRichiesta) are keys of the Lingue resources.

CREATE TABLE Pazienti (
	IDPAZIENTE INTEGER PRIMARY KEY,
	IDUTENTE INTEGER,
	Nome VARCHAR(100),
	Cognome VARCHAR(100),
	Indirizzo VARCHAR(255),
	Citta VARCHAR(100),
	CAP VARCHAR(20),
	Telefono VARCHAR(50),
	Sesso CHAR(1),
	DataNascita INTEGER,
	Foto BLOB,
	UltimoEsame INTEGER,
	Titolo VARCHAR(50),
	Provincia VARCHAR(50),
	Stato VARCHAR(100),
	Professione VARCHAR(100),
	Peso_g INTEGER,
	Scarpe_num INTEGER,
	Altezza_cm INTEGER,
	Mancino INTEGER,
	Fumatore INTEGER,
	CodStudioEsterno VARCHAR(100),
	CodDottoreEsterno VARCHAR(100),
	Canale INTEGER DEFAULT 0,
	CognomeVisualizzato VARCHAR(100),
	BitArray INTEGER DEFAULT 0,
	Note VARCHAR(4096)
);
CREATE INDEX pazienti_cognome ON Pazienti (Cognome);
CREATE INDEX pazienti_utente ON Pazienti (IDUTENTE);

CREATE TABLE Utenti (
	IDUTENTE INTEGER PRIMARY KEY,
	Username VARCHAR(100),
	Password VARCHAR(100),
	UltimoAccesso INTEGER,
	BitArray INTEGER DEFAULT 0,
	AliasExport VARCHAR(100)
);

CREATE TABLE Esami (
	IDPAZIENTE INTEGER NOT NULL,
	IDESAME INTEGER NOT NULL,
	IDSTUDIO INTEGER NOT NULL DEFAULT 0,
	CODESAME VARCHAR(10) NOT NULL,
	Data LONG NOT NULL,
	DurataEsame_ms INTEGER NOT NULL,
	Stato INTEGER NOT NULL,
	Note VARCHAR(4096),
	Descrizione VARCHAR(1024),
	DatiPesate BLOB,
	Hz FLOAT(50) NOT NULL DEFAULT 10,
	Canale INTEGER DEFAULT 0,
	VersioneSoftware INTEGER DEFAULT 0,
	CodStudioEsterno VARCHAR(100),
	CodDottoreEsterno VARCHAR(100),
	BitArray INTEGER,
	MonoPodalico INTEGER DEFAULT 0,
	PRIMARY KEY(IDPAZIENTE,IDESAME)
);
CREATE INDEX data_pazienti ON Esami (Data,IDPAZIENTE);
CREATE INDEX paz ON Esami (IDPAZIENTE,IDESAME);
CREATE INDEX studio_esami ON Esami (IDSTUDIO,IDPAZIENTE,IDESAME);

CREATE TABLE EsamiBio (
	IDPAZIENTE INTEGER NOT NULL,
	IDESAMEBIO INTEGER NOT NULL,
	IDSTUDIO INTEGER NOT NULL DEFAULT 0,
	CODESAME VARCHAR(10) NOT NULL,
	Data LONG NOT NULL,
	DurataEsame_ms INTEGER NOT NULL,
	Stato INTEGER NOT NULL,
	Note VARCHAR(4096),
	Descrizione VARCHAR(1024),
	DatiPesate BLOB,
	Hz FLOAT(50) NOT NULL DEFAULT 10,
	Canale INTEGER DEFAULT 0,
	VersioneSoftware INTEGER DEFAULT 0,
	CodStudioEsterno VARCHAR(100),
	CodDottoreEsterno VARCHAR(100),
	BitArray INTEGER,
	MonoPodalico INTEGER DEFAULT 0,
	PunteggioEsame INTEGER DEFAULT 0,
	TipoBio INTEGER DEFAULT 0,
	NumeroBersagliCentrati INTEGER DEFAULT 0,
	NumeroFuoriTraccia INTEGER DEFAULT 0,
	NumeroBersagliTotali INTEGER DEFAULT 0,
	PRIMARY KEY(IDPAZIENTE,IDESAMEBIO)
);
CREATE INDEX data_pazienti_b ON EsamiBio (Data,IDPAZIENTE);
CREATE INDEX paz_b ON EsamiBio (IDPAZIENTE,IDESAMEBIO);
CREATE INDEX studio_esami_b ON EsamiBio (IDSTUDIO,IDPAZIENTE,IDESAMEBIO);

CREATE TABLE EsamiOcchiale (
	IDPAZIENTE INTEGER NOT NULL,
	IDESAME INTEGER NOT NULL,
	IDSTUDIO INTEGER NOT NULL DEFAULT 0,
	CODESAME VARCHAR(10) NOT NULL,
	Data LONG NOT NULL,
	DurataEsame_ms INTEGER NOT NULL,
	Stato INTEGER NOT NULL,
	Note VARCHAR(4096),
	Descrizione VARCHAR(1024),
	DatiPesate BLOB,
	Hz FLOAT(50) NOT NULL
	DEFAULT 10,
	Canale INTEGER DEFAULT 0,
	VersioneSoftware INTEGER DEFAULT 0,
	CodStudioEsterno VARCHAR(100),
	CodDottoreEsterno VARCHAR(100),
	BitArray INTEGER,
	MaxGradoDx INTEGER,
	MaxGradoSx INTEGER,
	MinPitch INTEGER,
	MaxPitch INTEGER,
	MinRoll INTEGER,
	MaxRoll INTEGER,
	PRIMARY KEY(IDPAZIENTE,IDESAME)
);
CREATE INDEX data_pazienti_o ON EsamiOcchiale (Data,IDPAZIENTE);
CREATE INDEX paz_o ON EsamiOcchiale (IDPAZIENTE,IDESAME);
CREATE INDEX studio_esami_o ON EsamiOcchiale (IDSTUDIO,IDPAZIENTE,IDESAME);

CREATE TABLE Anamnesi (
	IDANAMNESI INTEGER PRIMARY KEY,
	IDPAZIENTE INTEGER,
	CODANAMNESI VARCHAR(50),
	IDSEZIONE INTEGER,
	ValoreCampoSezione VARCHAR(4096),
	ValoreDescrizioneTipologia VARCHAR(4096),
	BitArray INTEGER DEFAULT 0
);
CREATE INDEX anamnesi_paz ON Anamnesi (IDPAZIENTE,IDSEZIONE);

CREATE TABLE AnamnesiSezioni (
	IDSEZIONE INTEGER PRIMARY KEY,
	CodiceSezione VARCHAR(100),
	CodiceCampoRichiesto VARCHAR(100),
	EntitaUtente INTEGER DEFAULT 0,
	BitArray INTEGER DEFAULT 0
);

CREATE TABLE AnamnesiTipologie (
	CODANAMNESI VARCHAR(50) PRIMARY KEY,
	IDSEZIONE INTEGER,
	CodiceNome VARCHAR(100),
	CodiceDescrizioneRichiesta VARCHAR(100),
	RichiedeDescrizione INTEGER DEFAULT 0,
	EntitaUtente INTEGER DEFAULT 0,
	BitArray INTEGER DEFAULT 0
);

CREATE TABLE TipoEsami (
	CODESAME VARCHAR(10) NOT NULL,
	CodTitolo VARCHAR(100),
	RichiestaDescrizione INTEGER DEFAULT 0,
	TitoloDescrizione VARCHAR(100),
	DurataPredefinita_ms INTEGER,
	EntitaUtente INTEGER DEFAULT 0,
	Hz FLOAT(50) DEFAULT 10,
	BitArray INTEGER DEFAULT 0,
	Ordine INTEGER DEFAULT 0,
	Visibile INTEGER DEFAULT 1,
	TipoHardware INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE TipoEsamiBio (
	CODESAME VARCHAR(10) NOT NULL,
	CodTitolo VARCHAR(100),
	RichiestaDescrizione INTEGER DEFAULT 0,
	TitoloDescrizione VARCHAR(100),
	DurataPredefinita_ms INTEGER,
	EntitaUtente INTEGER DEFAULT 0,
	Hz FLOAT(50) DEFAULT 10,
	BitArray INTEGER DEFAULT 0,
	Ordine INTEGER DEFAULT 0,
	TipoHardware INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE Procedure (
	IDPROCEDURA INTEGER PRIMARY KEY,
	Nome VARCHAR(100),
	Descrizione VARCHAR(1024),
	EntitaUtente INTEGER DEFAULT 0,
	BitArray INTEGER DEFAULT 0,
	TipoHardware INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE TipoEsamiProcedure (
	IDESAMEPROCEDURA INTEGER PRIMARY KEY,
	IDPROCEDURA INTEGER,
	CODESAME VARCHAR(10),
	Ordine INTEGER DEFAULT 0,
	EntitaUtente INTEGER DEFAULT 0,
	BitArray INTEGER DEFAULT 0
);

CREATE TABLE Muscoli (
	Codice VARCHAR(50) PRIMARY KEY,
	Descrizione VARCHAR(1024),
	Catena VARCHAR(255),
	DescrizioneFunzionale VARCHAR(1024),
	SegmentoCorporeo VARCHAR(255),
	Immagine BLOB,
	EntitaUtente INTEGER DEFAULT 0,
	BitArray INTEGER DEFAULT 0
);

CREATE TABLE Licenza (
	IDSTUDIO INTEGER PRIMARY KEY,
	Titolare VARCHAR(255),
	Tipo INTEGER DEFAULT 0,
	DataInizio INTEGER DEFAULT 0,
	DataFine INTEGER DEFAULT 0,
	DataUpdate INTEGER DEFAULT 0,
	Hash BLOB,
	DataUltimoUtilizzo INTEGER DEFAULT 0,
	Hash2 BLOB,
	ProductKey VARCHAR(255),
	Hash3 BLOB,
	ActivationCode VARCHAR(255),
	Hash4 BLOB,
	ActivationCodeTelephone VARCHAR(255),
	Hash5 BLOB,
	BitArray INTEGER DEFAULT 0
);

CREATE TABLE Versione (
	ID INTEGER PRIMARY KEY,
	DBVER INTEGER NOT NULL,
	BitArray INTEGER DEFAULT 0,
	ExternDB INTEGER DEFAULT 0,
	Password VARCHAR(100)
);

-- Seed rows.
INSERT INTO Versione (ID, DBVER, BitArray, ExternDB, Password) VALUES (1, 2, 0, 0, NULL);

-- The studio's licence row (studio 0 until a product key is entered): a trial with no dates and
-- no key or activation; the licence checks decide on it.
INSERT INTO Licenza (IDSTUDIO, Titolare, Tipo, DataInizio, DataFine, DataUpdate, Hash, DataUltimoUtilizzo, Hash2, ProductKey, Hash3, ActivationCode, Hash4, ActivationCodeTelephone, Hash5, BitArray)
	VALUES (0, '', 0, 0, 0, 0, NULL, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0);

-- Platform exam types (TipoHardware 0). BitArray bit 0 = single foot right, bit 1 = single foot left.
INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('STAB_OA', 'TipoEsame_STAB_OA', 0, 'TipoEsame_STAB_OA_DESC', 51200, 0, 60.0, 0, 1, 1, 0);
INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('STAB_OC', 'TipoEsame_STAB_OC', 0, 'TipoEsame_STAB_OC_DESC', 51200, 0, 60.0, 0, 2, 1, 0);
INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('MONO_DX', 'TipoEsame_MONO_DX', 0, 'TipoEsame_MONO_DX_DESC', 30000, 0, 60.0, 1, 3, 1, 0);
INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('MONO_SX', 'TipoEsame_MONO_SX', 0, 'TipoEsame_MONO_SX_DESC', 30000, 0, 60.0, 2, 4, 1, 0);
INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('LIBERO', 'TipoEsame_LIBERO', 1, 'TipoEsame_LIBERO_DESC', 30000, 0, 60.0, 0, 5, 1, 0);
-- Glasses exam type (TipoHardware 1), the same row the version-2 update adds.
INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('OCC', 'TipoEsame_OCC', 0, 'TipoEsame_OCC_DESC', 51200, 0, 100.0, 0, 1, 1, 1);

-- Biofeedback games (codes of EsameBio.FromCODESAME).
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOPOS', 'TipoEsameBio_BIOPOS', 0, 'TipoEsameBio_BIOPOS_DESC', 60000, 0, 60.0, 0, 1, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOOV', 'TipoEsameBio_BIOOV', 0, 'TipoEsameBio_BIOOV_DESC', 60000, 0, 60.0, 0, 2, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOSPO', 'TipoEsameBio_BIOSPO', 0, 'TipoEsameBio_BIOSPO_DESC', 60000, 0, 60.0, 0, 3, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOSPA', 'TipoEsameBio_BIOSPA', 0, 'TipoEsameBio_BIOSPA_DESC', 60000, 0, 60.0, 0, 4, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOLABO', 'TipoEsameBio_BIOLABO', 0, 'TipoEsameBio_BIOLABO_DESC', 60000, 0, 60.0, 0, 5, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOLABA', 'TipoEsameBio_BIOLABA', 0, 'TipoEsameBio_BIOLABA_DESC', 60000, 0, 60.0, 0, 6, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOPOSA', 'TipoEsameBio_BIOPOSA', 0, 'TipoEsameBio_BIOPOSA_DESC', 60000, 0, 60.0, 0, 7, 0);
INSERT INTO TipoEsamiBio (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, TipoHardware) VALUES ('BIOPOSM', 'TipoEsameBio_BIOPOSM', 0, 'TipoEsameBio_BIOPOSM_DESC', 60000, 0, 60.0, 0, 8, 0);

-- Anamnesis sections and their types.
INSERT INTO AnamnesiSezioni (IDSEZIONE, CodiceSezione, CodiceCampoRichiesto, EntitaUtente, BitArray) VALUES (1, 'AnamnesiSezione_Patologie', 'AnamnesiCampo_Patologie', 0, 0);
INSERT INTO AnamnesiSezioni (IDSEZIONE, CodiceSezione, CodiceCampoRichiesto, EntitaUtente, BitArray) VALUES (2, 'AnamnesiSezione_Traumi', 'AnamnesiCampo_Traumi', 0, 0);
INSERT INTO AnamnesiSezioni (IDSEZIONE, CodiceSezione, CodiceCampoRichiesto, EntitaUtente, BitArray) VALUES (3, 'AnamnesiSezione_Interventi', 'AnamnesiCampo_Interventi', 0, 0);
INSERT INTO AnamnesiSezioni (IDSEZIONE, CodiceSezione, CodiceCampoRichiesto, EntitaUtente, BitArray) VALUES (4, 'AnamnesiSezione_Plantari', 'AnamnesiCampo_Plantari', 0, 0);

INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('PAT_VERT', 1, 'AnamnesiTipo_PAT_VERT', 'AnamnesiDescr_PAT_VERT', 1, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('PAT_LOMB', 1, 'AnamnesiTipo_PAT_LOMB', 'AnamnesiDescr_PAT_LOMB', 0, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('PAT_CERV', 1, 'AnamnesiTipo_PAT_CERV', 'AnamnesiDescr_PAT_CERV', 0, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('TRA_CAV', 2, 'AnamnesiTipo_TRA_CAV', 'AnamnesiDescr_TRA_CAV', 1, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('TRA_GIN', 2, 'AnamnesiTipo_TRA_GIN', 'AnamnesiDescr_TRA_GIN', 1, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('INT_ORT', 3, 'AnamnesiTipo_INT_ORT', 'AnamnesiDescr_INT_ORT', 1, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('PLA_SI', 4, 'AnamnesiTipo_PLA_SI', 'AnamnesiDescr_PLA_SI', 1, 0, 0);
INSERT INTO AnamnesiTipologie (CODANAMNESI, IDSEZIONE, CodiceNome, CodiceDescrizioneRichiesta, RichiedeDescrizione, EntitaUtente, BitArray) VALUES ('PLA_NO', 4, 'AnamnesiTipo_PLA_NO', 'AnamnesiDescr_PLA_NO', 0, 0, 0);
