/*
 * Runs biofeedback exams on synthetic samples and checks their counters, scores and storage.
 * Campione turns a mask pixel into six sensor loads whose centre of pressure falls on that pixel.
 * Gioca feeds the samples one by one, as a recording does, and then scores. Nuovo builds an
 * unsaved exam after pointing the working folder at the test output, where the masks are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using ValbeFen.Data;
using ValbeFen.Entita;
using Xunit;

namespace ValbeFen.Tests
{
    /// <summary>
    /// Biofeedback games: samples scored on the masks Img/Bio_N.png (read from the working folder),
    /// final score and save in EsamiBio. Istanze collection: the masks are read from the CWD.
    /// </summary>
    [Collection("Istanze")]
    public class BioTests
    {
        /// <summary>
        /// Masks are copied next to the test binaries; the first test copies one from here into its
        /// database folder.
        /// </summary>
        static readonly string ImgTest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Img");

        /// <summary>A sample whose centre of pressure falls on pixel (px,py) of the 438x400 mask.</summary>
        static Pesata Campione(int px, int py)
        {
            double x = (px - 219) / EsameBio.ScalaShift, y = (200 - py) / EsameBio.ScalaShift;
            // Loads on the side sensors (-220,60)/(220,60) and on the front (+-61,195) or back (+-26,-255) pair.
            double davanti = y >= 60 ? (y - 60) / 135 : 0, dietro = y < 60 ? (60 - y) / 315 : 0;
            double resto = 1 - davanti - dietro, dx = (resto + x / 220) / 2;
            // The total is 700 kg. Pixel (219,200) gives x = y = 0, dietro = 60/315 ≈ 0.19, resto
            // ≈ 0.81 and dx ≈ 0.405, so the loads are 0, ≈283.3, ≈66.7, 0, ≈283.3, ≈66.7.
            return new Pesata(350 * davanti, 700 * (resto - dx), 350 * dietro, 350 * davanti, 700 * dx, 350 * dietro);
        }

        /// <summary>Feeds the samples as GestionePedana does while recording, then scores as the exam window does.</summary>
        static void Gioca(EsameBio es, IEnumerable<Pesata> campioni)
        {
            var lista = new List<Pesata>();
            foreach (var p in campioni)
            {
                lista.Add(p);
                es.GestisciPesata(p);
            }
            // ListaPesate is set only after every sample has been handled, just before the final
            // score.
            es.ListaPesate = lista;
            es.CalcolaPunteggioFinale();
        }

        static EsameBio Nuovo(string codice)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            return EsameBio.FromCODESAME(codice);
        }

        [Fact]
        public void LabirintoPercorsoCentraTuttiIBersagliESiSalvaColPunteggio()
        {
            string dir = TestDb.Nuovo();
            try
            {
                Directory.CreateDirectory(Path.Combine(dir, "Img"));
                File.Copy(Path.Combine(ImgTest, "Bio_4.png"), Path.Combine(dir, "Img", "Bio_4.png"));
                EsameBio es = Istanze._DMEsameBio.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, 1, 60000, "BIOLABO");
                var campioni = new List<Pesata>();
                // One sample per target, in list order, offset 15 pixels on each axis from the
                // target's X,Y.
                foreach (var t in es.ListaTarget)
                    campioni.Add(Campione(t.X + 15, t.Y + 15));
                Gioca(es, campioni);

                // The expected 3500 matches integer steps: 600 / 17 = 35, 35 * 17 = 595, 595 * 100
                // = 59500, 59500 / 17 = 3500.
                Assert.True(es.EsameTerminato);
                Assert.Equal(17, es.NumeroBersagliCentrati);
                Assert.Equal(0, es.NumeroFuoriTraccia);
                // (60000 ms / 100) / 17 targets * 17 hits * 100 / 17 samples
                Assert.Equal(3500, es.PunteggioEsame);

                // The samples are dropped before saving; the read-back checks only the type and
                // the score fields.
                es.ListaPesate = new List<Pesata>();
                Assert.NotNull(Istanze._DMEsameBio.CreaNuovoEsame(es));
                EsameBio letto = Assert.Single(Istanze._DMEsameBio.LeggiTutto(1));
                Assert.IsType<EsameBioLabirintoO>(letto);
                Assert.Equal(3500, letto.PunteggioEsame);
                Assert.Equal(17, letto.NumeroBersagliCentrati);
            }
            finally
            {
                TestDb.Chiudi();
            }
        }

        [Theory]
        [InlineData("BIOLABO", 200, 46, 1)]   // white between two lanes of the maze
        [InlineData("BIOLABO", -30, 200, 0)]  // beyond the mask: ignored
        public void UscireDallaTracciaContaFuoriTraccia(string codice, int px, int py, int fuori)
        {
            EsameBio es = Nuovo(codice);
            Gioca(es, new[] { Campione(px, py) });
            Assert.Equal(fuori, es.NumeroFuoriTraccia);
            Assert.Equal(0, es.NumeroBersagliCentrati);
        }

        [Fact]
        public void LabirintoContaSoloIlBersaglioDiTurno()
        {
            EsameBio es = Nuovo("BIOLABO");
            var t = es.ListaTarget;
            // Target 1 arrives out of turn and is not counted; the later sample on target 0 is.
            Gioca(es, new[] { Campione(t[1].X + 15, t[1].Y + 15), Campione(t[0].X + 15, t[0].Y + 15) });
            Assert.Equal(1, es.NumeroBersagliCentrati);
            Assert.Equal(1, es.UltimoBersaglioCoplito);
        }

        [Fact]
        public void PosturaPesaCentratiEFuoriTraccia()
        {
            EsameBio es = Nuovo("BIOPOS");
            var campioni = new List<Pesata>();
            for (int i = 0; i < 30; i++) campioni.Add(Campione(219, 200));
            for (int i = 0; i < 10; i++) campioni.Add(Campione(20, 200));
            Gioca(es, campioni);
            // Ten off-centre samples give 50 in NumeroFuoriTraccia, so it is not one per sample;
            // the score is 22000 / 360 = 61 after truncation.
            Assert.Equal(30, es.NumeroBersagliCentrati);
            Assert.Equal(50, es.NumeroFuoriTraccia);
            Assert.Equal(61, es.PunteggioEsame); // (270 - 50) * 100 / 360
        }

        [Fact]
        public void PosizioneAutomaticaUnBersaglioColpitoNeFaApparireUnAltro()
        {
            var es = (EsameBioPosizioneAutomatica)Nuovo("BIOPOSA");
            // The centre sample makes one target appear; the second sample lands on it.
            es.GestisciPesata(Campione(219, 200));
            EsameBioBersaglio t = Assert.Single(es.ListaTarget);
            es.GestisciPesata(Campione(t.X + 15, t.Y + 15));
            Assert.Equal(1, es.NumeroBersagliCentrati);
            Assert.Equal(2, es.NumeroBersagliTotali);
            Assert.True(t.IsEsploso);

            var serializzatore = new DataContractSerializer(typeof(EsameBioBersaglio));
            using (var ms = new MemoryStream())
            {
                serializzatore.WriteObject(ms, t);
                ms.Position = 0;
                Assert.Equal(t.TipoBersaglio, ((EsameBioBersaglio)serializzatore.ReadObject(ms)).TipoBersaglio);
            }
        }
    }
}
