/*
 * Checks the catalogue and bookkeeping data layers against a fresh SQLite test database, made by
 * the constructor for each test and closed in Dispose. The areas covered are anamnesis,
 * procedures, muscles, licence, EsameOcchiale exams, schema version upgrades, an external data
 * file and activation strings. Sql and Conta reach database files through their own Mono SQLite
 * connections, outside the program's data layer. Tests that use them first close the shared
 * connection with DMA.Close. When the program layer must see a change, they then restart it
 * through Istanze.Startup or StartDB.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ValbeFen.Data;
using ValbeFen.Entita;
using Xunit;

namespace ValbeFen.Tests
{
    /// <summary>Anamnesis, procedures, muscles, licence, versions, extern DB, activation.</summary>
    [Collection("Istanze")]
    public class DatiCataloghiTests : IDisposable
    {
        /// <summary>
        /// Root folder of this test's database.
        /// </summary>
        readonly string dir;
        readonly string dbInterno;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from its own database.
        /// </summary>
        public DatiCataloghiTests() { dir = TestDb.Nuovo(); dbInterno = Path.Combine(dir, "Data", "LizardDB.sdb"); }
        public void Dispose() { TestDb.Chiudi(); }

        static void Sql(string file, string sql, int? valore = null)
        {
            using (var c = new Mono.Data.SqliteClient.SqliteConnection("URI=file:" + file))
            {
                c.Open();
                using (var cmd = new Mono.Data.SqliteClient.SqliteCommand(sql, c))
                {
                    if (valore != null)
                        cmd.Parameters.Add(new Mono.Data.SqliteClient.SqliteParameter("@valore", System.Data.DbType.Int32) { Value = valore });
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row as a long, for COUNT queries.
        /// </summary>
        static long Conta(string file, string sql)
        {
            using (var c = new Mono.Data.SqliteClient.SqliteConnection("URI=file:" + file))
            {
                c.Open();
                using (var cmd = new Mono.Data.SqliteClient.SqliteCommand(sql, c))
                    return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Inserts a patient and takes its id from the last patient read back, so no other insert
        /// may come in between.
        /// </summary>
        static int NuovoPaziente(string cognome)
        {
            Istanze._DMPaziente.Insert(new Paziente { IDUTENTE = 1, Nome = "Mario", Cognome = cognome });
            return Istanze._DMPaziente.LeggiUltimoPaziente().IDPAZIENTE;
        }

        [Fact]
        public void Anamnesi_CatalogoCaricatoERecordDelPaziente()
        {
            // The seeded catalogue has four sections, section 1 typologies in this order, and
            // TRA_CAV needing a description.
            Assert.Equal(4, Istanze.IstanzaAnamnesiSezione.Count);
            Assert.Equal(new[] { "PAT_VERT", "PAT_LOMB", "PAT_CERV" }, Istanze.IstanzaAnamnesiTipologie[1].Select(t => t.CODANAMNESI));
            Assert.True(Istanze.IstanzaAnamnesiTipologieCod["TRA_CAV"].RichiedeDescrizione);

            int id = NuovoPaziente("Verdi");
            // The two records go to sections 2 and 1; the section read must return only the one in
            // section 2, and the patient read must return both.
            Assert.True(Istanze._DMAnamnesi.Insert(new Anamnesi { IDPAZIENTE = id, CODANAMNESI = "TRA_CAV", IDSEZIONE = 2, ValoreCampoSezione = "2019", ValoreDescrizioneTipologia = "sinistra" }));
            Assert.True(Istanze._DMAnamnesi.Insert(new Anamnesi { IDPAZIENTE = id, CODANAMNESI = "PAT_LOMB", IDSEZIONE = 1 }));

            Anamnesi a = Assert.Single(Istanze._DMAnamnesi.LeggiPazienteSezione(id, 2));
            Assert.Equal("TRA_CAV", a.CODANAMNESI);
            Assert.Equal("2019", a.ValoreCampoSezione);
            Assert.Equal("sinistra", a.ValoreDescrizioneTipologia);
            Assert.Equal(2, Istanze._DMAnamnesi.LeggiPaziente(id).Count);
            // Deletion removes every record of the patient.
            Assert.True(Istanze._DMAnamnesi.DeleteAnamnesiPaziente(id));
            Assert.Empty(Istanze._DMAnamnesi.LeggiPaziente(id));
        }

        [Fact]
        public void Procedura_ConTipiEsameOrdinati()
        {
            // Saved with TipoHardware 0, so the read with 1 finds nothing.
            Assert.True(Istanze._DMProcedura.Insert(new Procedura { Nome = "Valutazione", Descrizione = "base", TipoHardware = 0 }));
            Procedura pr = Istanze._DMProcedura.LeggiUltimaEntita(0);
            Assert.Equal("Valutazione", pr.Nome);
            Assert.Empty(Istanze._DMProcedura.LeggiTutto(1));

            // Inserted out of order, Ordine 2 before 1; the read returns them sorted by Ordine
            // with the exam type resolved.
            Istanze._DMTipoEsameProcedura.Insert(new TipoEsameProcedura { IDPROCEDURA = pr.IDPROCEDURA, CODESAME = "STAB_OC", Ordine = 2 });
            Istanze._DMTipoEsameProcedura.Insert(new TipoEsameProcedura { IDPROCEDURA = pr.IDPROCEDURA, CODESAME = "STAB_OA", Ordine = 1 });
            List<TipoEsameProcedura> l = Istanze._DMTipoEsameProcedura.LeggiProcedura(pr.IDPROCEDURA);
            Assert.Equal(new[] { "STAB_OA", "STAB_OC" }, l.Select(t => t.CODESAME));
            Assert.Equal("STAB_OA", l[0].TipoEsameIstanza.CODESAME);

            Assert.True(Istanze._DMTipoEsameProcedura.DeleteProcedura(pr.IDPROCEDURA));
            Assert.Equal(0, Istanze._DMTipoEsameProcedura.LeggiProceduraCount(pr.IDPROCEDURA));
        }

        [Fact]
        public void Muscolo_ConImmagine()
        {
            // The bitmap goes through the database and back at its size. A muscle saved without
            // one reads back with a null Immagine, and both muscles end up under the Anteriore
            // chain.
            var m = new Muscolo { Codice = "TIB_ANT", Descrizione = "Tibiale anteriore", Catena = "Anteriore", SegmentoCorporeo = "Gamba", Immagine = new Bitmap(20, 10) };
            Assert.True(Istanze._DMMuscolo.Insert(m));
            Assert.True(Istanze._DMMuscolo.Insert(new Muscolo { Codice = "QUAD", Catena = "Anteriore" }));

            Muscolo r = Istanze._DMMuscolo.Leggi1("TIB_ANT");
            Assert.Equal("Tibiale anteriore", r.Descrizione);
            Assert.Equal(new Size(20, 10), r.Immagine.Size);
            Assert.Null(Istanze._DMMuscolo.Leggi1("QUAD").Immagine);
            Assert.Equal(2, Istanze._DMMuscolo.CaricaCateneMuscoli()["Anteriore"].Count);
        }

        [Fact]
        public void Licenza_RigaSeminataEProductKeySalvato()
        {
            // The licence row exists before any write: Trial, with an empty key and activation
            // code.
            Licenza l = Istanze._DMLicenza.Leggi1(Istanze.IDSTUDIO);
            Assert.Equal(LicenzaTipoEnum.Trial, l.Tipo);
            Assert.Equal(string.Empty, l.ProductKey);
            Assert.Equal(string.Empty, l.ActivationCode);

            l.ProductKey = "A01-12-34";
            l.Hash3 = new byte[] { 1, 2, 3 };
            // UpdateProductKey stores the key and Hash3 but leaves Tipo unchanged.
            Assert.True(Istanze._DMLicenza.UpdateProductKey(l));
            Licenza r = Istanze._DMLicenza.Leggi1(Istanze.IDSTUDIO);
            Assert.Equal("A01-12-34", r.ProductKey);
            Assert.Equal(new byte[] { 1, 2, 3 }, r.Hash3);
            Assert.Equal(LicenzaTipoEnum.Trial, r.Tipo);
        }

        [Fact]
        public void Versione_DBVecchioMigratoUnaSolaVolta()
        {
            // The shared connection is closed before the file is edited directly.
            DMA.Close();
            // Rolls the schema back to version 1: no EsamiOcchiale table, no OCC exam type and no
            // TipoHardware columns.
            Sql(dbInterno, "DROP TABLE EsamiOcchiale; DELETE FROM TipoEsami WHERE CODESAME='OCC';" +
                " ALTER TABLE TipoEsami DROP COLUMN TipoHardware; ALTER TABLE TipoEsamiBio DROP COLUMN TipoHardware;" +
                " ALTER TABLE Procedure DROP COLUMN TipoHardware; UPDATE Versione SET DBVER=1;");

            // The start upgrades to DBVER 2 and restores OCC, with an empty EsamiOcchiale table.
            Istanze.Startup(1);
            Assert.False(Istanze.IsDBError);
            Assert.Equal(2, Istanze._DMVersione.Leggi1(1).DBVER);
            Assert.Equal("TipoEsame_OCC", Istanze.IstanzaTipoEsami["OCC"].CodTitolo);
            Assert.Equal(0, Istanze._DMEsameOcchiale.LeggiTuttoCount());

            DMA.Close();
            // A second start must find nothing to do: CheckDB returns false, there are five exam
            // types and still one OCC row, so the step was not applied twice.
            Istanze.Startup(0);
            Assert.False(DBUpdate.CheckDB(false));
            Assert.Equal(5, Istanze.IstanzaTipoEsami.Count);
            DMA.Close();
            Assert.Equal(1, Conta(dbInterno, "SELECT COUNT(*) FROM TipoEsami WHERE CODESAME='OCC'"));
        }

        [Fact]
        public void Versione_DBVER0_NonAggiornato()
        {
            DMA.Close();
            // With DBVER 0 the check reports that an update is due, but UpdateDB refuses and the
            // version stays 0.
            Sql(dbInterno, "UPDATE Versione SET DBVER=0;");
            Istanze.StartDB();
            Assert.True(DBUpdate.CheckDB(false));
            Assert.False(DBUpdate.UpdateDB(false));
            Assert.Equal(0, Istanze._DMVersione.Leggi1(1).DBVER);
        }

        [Fact]
        public void Versione_PassoFallito_AnnullatoENonSegnato()
        {
            DMA.Close();
            // The step-2 columns, table and type are already there: its first statement fails.
            Sql(dbInterno, "UPDATE Versione SET DBVER=1;");
            // The step-2 objects already exist, so UpdateDB fails. DBVER stays 1 and OCC keeps a
            // single row, so the failed step leaves nothing behind.
            Istanze.StartDB();
            Assert.False(DBUpdate.UpdateDB(false));
            Assert.Equal(1, Istanze._DMVersione.Leggi1(1).DBVER);
            DMA.Close();
            Assert.Equal(1, Conta(dbInterno, "SELECT COUNT(*) FROM TipoEsami WHERE CODESAME='OCC'"));
        }

        [Fact]
        public void EsameOcchiale_PesateRiletteUguali()
        {
            int id = NuovoPaziente("Neri");
            var lista = new List<PesataOcchiale>();
            // Ten samples with distinct Yaw, Pitch and Roll values, with Roll going from 179.99
            // down to 170.99.
            for (int i = 0; i < 10; i++)
                lista.Add(new PesataOcchiale { Yaw = i * 1.5, Pitch = -i, Roll = 179.99 - i });
            EsameOcchiale es = Istanze._DMEsameOcchiale.CreaNuovoEsameIstanza(0, id, 51200);
            es.CODESAME = "OCC";
            es.ListaPesate = lista;
            // GeneraDatiDaLista runs after ListaPesate is set and before the save.
            es.GeneraDatiDaLista();
            es.SetNote("nota");
            Assert.NotNull(Istanze._DMEsameOcchiale.CreaNuovoEsame(es));

            EsameOcchiale r = Istanze._DMEsameOcchiale.Leggi1(id, 1);
            // The samples come back in their order, with NPesata numbered 1 to 10.
            Assert.Equal(lista.Select(p => p.Roll), r.ListaPesate.Select(p => p.Roll));
            Assert.Equal(lista.Select(p => p.Yaw), r.ListaPesate.Select(p => p.Yaw));
            Assert.Equal(Enumerable.Range(1, 10), r.ListaPesate.Select(p => p.NPesata));
            Assert.Equal("nota", r.GetNote());

            // CopiaEsameSemplice replaces the target's existing note with the source's.
            EsameOcchiale copia = new EsameOcchiale();
            copia.SetNote("vecchia");
            EsameOcchiale.CopiaEsameSemplice(r, copia);
            Assert.Equal("nota", copia.GetNote());
        }

        /// <summary>
        /// Builds a second schema under esterno&lt;n&gt; and writes n into Versione.ExternDB, the
        /// value the start checks on an external file.
        /// </summary>
        string CreaDBEsterno(int externDB)
        {
            string cartella = Path.Combine(dir, "esterno" + externDB);
            DBSchema.CreaSeMancante(cartella);
            string file = Path.Combine(cartella, "Data", "LizardDB.sdb");
            Sql(file, "UPDATE Versione SET ExternDB=@valore", externDB);
            return file;
        }

        [Fact]
        public void DBEsterno_PazientiEdEsamiNelFileEsterno_ECompattato()
        {
            string ext = CreaDBEsterno(1);
            DMA.Close();
            // Points the program at the external file and restarts the data layer.
            Istanze.SetupExternDB(true, ext);
            Istanze.StartDB();
            Assert.False(Istanze.IsDBError);

            int id = NuovoPaziente("Esterno");
            Esame es = Istanze._DMEsame.CreaNuovoEsameIstanza(0, id, 1000);
            es.CODESAME = "STAB_OA";
            Assert.NotNull(Istanze._DMEsame.CreaNuovoEsame(es));
            // The patient and the exam are written there, and compacting must succeed too.
            Assert.True(Istanze.CompattaDB());

            DMA.Close();
            // Counts are taken after closing: one patient and one exam in the external file, none
            // in the internal one.
            Assert.Equal(1, Conta(ext, "SELECT COUNT(*) FROM Pazienti"));
            Assert.Equal(1, Conta(ext, "SELECT COUNT(*) FROM Esami"));
            Assert.Equal(0, Conta(dbInterno, "SELECT COUNT(*) FROM Pazienti"));
        }

        [Fact]
        public void DBEsterno_SenzaFlagExternDB_Rifiutato()
        {
            string ext = CreaDBEsterno(0);
            DMA.Close();
            Istanze.SetupExternDB(true, ext);
            Istanze.StartDB();
            // An external file whose ExternDB is 0 makes the start report a database error.
            Assert.True(Istanze.IsDBError);
        }

        [Theory]
        [InlineData("XR-0-")]                 // hash missing
        [InlineData("XR-0-AAAAAAAAAAAAAAAAAAAAAAAAAAA=")] // wrong hash
        [InlineData("ER-0-x")]                // error reply
        [InlineData("XR0")]                   // no fields
        [InlineData("XR-999-AAAAAAAAAAAAAAAAAAAAAAAAAAA=")] // another studio: refused before its hash is checked
        public void Attivazione_StringaNonValidaRifiutata(string attivazione)
        {
            // Each string must also leave the refertazione module off and the licence not flagged.
            Assert.False(Istanze.SetModuliAttivazione(attivazione));
            Assert.False(Istanze.IsModuloRefertazioneAttivo());
            Assert.False(Istanze.IsLicenzaPirata());
        }
    }
}
