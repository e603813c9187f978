/*
 * Checks the core data layer end to end on a real database: patients, exams with their samples,
 * the ini file and the language setting. xUnit builds a new instance for each test, so the
 * constructor gives every test its own temp data folder through TestDb.Nuovo, with the schema
 * created and Istanze.Startup run. Dispose calls TestDb.Chiudi, which closes the shared
 * connections, restores the working directory and deletes the folder. The tests share static state
 * in Istanze, Log and the thread culture, so they run in the "Istanze" collection, one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using ValbeFen.Data;
using ValbeFen.Entita;
using Xunit;

namespace ValbeFen.Tests
{
    /// <summary>Patient, exam with samples and ini through the core library.</summary>
    [Collection("Istanze")]
    public class DatiBaseTests : IDisposable
    {
        /// <summary>
        /// The temp data folder, which is also the working directory. The ini test reads
        /// ValbeFen.ini from it directly.
        /// </summary>
        readonly string dir;
        public DatiBaseTests() { dir = TestDb.Nuovo(); }
        public void Dispose() { TestDb.Chiudi(); }

        /// <summary>
        /// Builds a patient owned by user 1 with each field set to a non-default value, so the
        /// round trip checks each column. BitArr has both the top and the bottom bit set, so a lost
        /// high bit would show.
        /// </summary>
        static Paziente NuovoPaziente(string cognome)
        {
            return new Paziente
            {
                IDUTENTE = 1, Nome = "Anna", Cognome = cognome, Sesso = 'F', DataNascita = new DateTime(1980, 5, 17),
                Altezza_cm = 168, Peso_g = 61000, Mancino = true, Note = "allergie", BitArr = 0x80000001u, Foto = new Bitmap(16, 12)
            };
        }

        [Fact]
        public void Paziente_InseritoCercatoERiletto()
        {
            Assert.True(Istanze._DMPaziente.Insert(NuovoPaziente("De Luca")));
            // Rossi is inserted second, so LeggiUltimoPaziente at the end must return it.
            Assert.True(Istanze._DMPaziente.Insert(NuovoPaziente("Rossi")));

            // Search is a case-insensitive prefix on the surname, per user.
            Paziente trovato = Assert.Single(Istanze._DMPaziente.LeggiCercaCognome(1, "DE L"));
            // The same prefix under user 2 finds nothing: the first argument limits the search to
            // one user's patients.
            Assert.Empty(Istanze._DMPaziente.LeggiCercaCognome(2, "de l"));

            // Reads the patient again by the id the search returned. The checks below cover each
            // field set in NuovoPaziente except IDUTENTE and Peso_g.
            Paziente p = Istanze._DMPaziente.Leggi1(trovato.IDPAZIENTE);
            Assert.Equal("De Luca", p.Cognome);
            Assert.Equal("Anna", p.Nome);
            Assert.Equal('F', p.Sesso);
            Assert.Equal(new DateTime(1980, 5, 17), p.DataNascita);
            Assert.Equal(168, p.Altezza_cm);
            Assert.True(p.Mancino);
            Assert.Equal("allergie", p.Note);
            Assert.Equal(0x80000001u, p.BitArr);
            // Only the photo's size is compared, not its pixels.
            Assert.Equal(new Size(16, 12), p.Foto.Size);
            Assert.Equal("Rossi", Istanze._DMPaziente.LeggiUltimoPaziente().Cognome);
        }

        [Fact]
        public void Esame_ConPesate_SalvatoERilettoUguale()
        {
            Istanze._DMPaziente.Insert(NuovoPaziente("Bianchi"));
            // Insert returns only a bool, so the new id is taken from the last patient.
            int idPaz = Istanze._DMPaziente.LeggiUltimoPaziente().IDPAZIENTE;

            var pesate = new List<Pesata>();
            // Fifty samples whose channels vary with i in different ways, so a sample read back
            // out of order or a swapped channel would fail the comparison below. The largest
            // value, 2 * 49 = 98, still fits in a byte.
            for (byte i = 0; i < 50; i++)
                pesate.Add(new Pesata
                {
                    S1 = Pesata.GetPesoBytes(i, 1), S2 = Pesata.GetPesoBytes((byte)(2 * i), 0), S3 = Pesata.GetPesoBytes(7, i),
                    D1 = Pesata.GetPesoBytes(i, 2), D2 = Pesata.GetPesoBytes(255, 0), D3 = Pesata.GetPesoBytes(0, (byte)(i % 5))
                });
            // Builds the exam in memory only. Nothing is stored until CreaNuovoEsame.
            Esame es = Istanze._DMEsame.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, idPaz, 30000);
            es.CODESAME = "STAB_OA";
            es.Stato = EsameStatoEnum.Completato;
            es.MonoPodalico = MonoPodalicoEnum.Sinistra;
            es.ListaPesate = pesate;
            // Called after ListaPesate is assigned, so the packed sample data it generates holds
            // these 50 samples.
            es.GeneraDatiDaLista();

            // On the fresh database the first exam gets id 1. CreaNuovoEsame returns the exam with
            // the id it was given.
            Assert.Equal(1, Istanze._DMEsame.CreaNuovoEsame(es).IDESAME);
            // A second exam with no samples, added only so that ordering and paging have two rows
            // to work on.
            Esame secondo = Istanze._DMEsame.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, idPaz, 30000);
            secondo.CODESAME = "STAB_OC";
            Assert.Equal(2, Istanze._DMEsame.CreaNuovoEsame(secondo).IDESAME);

            // Newest first: limit = page size, offset = exams skipped.
            Assert.Equal(new[] { 2, 1 }, Istanze._DMEsame.LeggiUltimiEsami(idPaz, 10, 0).Select(e => e.IDESAME));
            // Limit 1 with offset 1 skips the newest exam (2), so only exam 1 comes back.
            Assert.Equal(1, Assert.Single(Istanze._DMEsame.LeggiUltimiEsami(idPaz, 1, 1)).IDESAME);

            Esame letto = Istanze._DMEsame.Leggi1(idPaz, 1);
            Assert.Equal(EsameStatoEnum.Completato, letto.Stato);
            Assert.Equal(MonoPodalicoEnum.Sinistra, letto.MonoPodalico);
            // IstanzaTipoEsami is keyed by CODESAME and is loaded at startup. The type for STAB_OA
            // has the title code shown.
            Assert.Equal("TipoEsame_STAB_OA", Istanze.IstanzaTipoEsami[letto.CODESAME].CodTitolo);
            Assert.Equal(pesate.Count, letto.ListaPesate.Count);
            for (int i = 0; i < pesate.Count; i++)
            {
                Pesata a = pesate[i], b = letto.ListaPesate[i];
                Assert.Equal(new[] { a.S1, a.S2, a.S3, a.D1, a.D2, a.D3 }, new[] { b.S1, b.S2, b.S3, b.D1, b.D2, b.D3 });
                // The samples come back in their saved order, numbered from 1.
                Assert.Equal(i + 1, b.NPesata);
            }
        }

        [Fact]
        public void Ini_ScrittoERiletto_SoloSeIlFileEsiste()
        {
            Log.RiscriviValoresuIni("COM", "COM4");
            Log.RiscriviValoresuIni("COM", "COM7");
            // The key contains a space and the value contains '='. Both still read back whole.
            Log.RiscriviValoresuIni("Codice Studio", "a=b");
            Assert.Equal("COM7", Log.LeggiValoresuIni("COM"));
            Assert.Equal("a=b", Log.LeggiValoresuIni("Codice Studio"));
            // Exactly one COM= line after two writes, so the second write replaced the first
            // instead of adding a line.
            Assert.Single(File.ReadAllLines(Path.Combine(dir, "ValbeFen.ini")), l => l.StartsWith("COM="));

            // Without an ini file the plain writer writes nothing; the "Super" one creates it.
            File.Delete(Path.Combine(dir, "ValbeFen.ini"));
            Log.RiscriviValoresuIni("COM", "COM3");
            // A key that cannot be found, here because the file is gone, reads as an empty string,
            // not null.
            Assert.Equal(string.Empty, Log.LeggiValoresuIni("COM"));
            Log.RiscriviValoresuIniSuper("COM", "COM3");
            Assert.Equal("COM3", Log.LeggiValoresuIni("COM"));
        }

        [Fact]
        public void Lingua_CN_DallIni_ImpostaIlCinese()
        {
            // SetupLingua changes the culture of the current thread. The old culture is restored
            // in finally, together with the ini value IT that TestDb.Nuovo writes, so later tests
            // still run in Italian.
            var prima = Thread.CurrentThread.CurrentCulture;
            try
            {
                Log.RiscriviValoresuIni("Lingua", "CN");
                Istanze.SetupLingua();
                // The ini code CN sets both the thread culture and the culture of the Lingue
                // resources to zh-CN.
                Assert.Equal("zh-CN", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("zh-CN", Lingue.Culture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = prima;
                Log.RiscriviValoresuIni("Lingua", "IT");
                Istanze.SetupLingua();
            }
        }
    }
}
