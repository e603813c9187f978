using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ValbeFen.Entita;
using ValbeFen.Grafici;
using ValbeFen.Pedana;
using Xunit;
using static ValbeFen.Tests.Grafici.Campioni;

namespace ValbeFen.Tests.Grafici
{
    /// <summary>
    /// Each chart of an exam recorded from known loads draws its lines where the data puts them
    /// (800x600 layout drawn at 800x600, so layout units are pixels). In the "Istanze" collection: the
    /// statistics cache and the chart art settings are process-wide.
    /// </summary>
    [Collection("Istanze")]
    public class GraficiTests
    {
        const MonoPodalicoEnum Entrambi = MonoPodalicoEnum.Entrambi, Sinistra = MonoPodalicoEnum.Sinistra, Destra = MonoPodalicoEnum.Destra;

        [Theory]
        [InlineData("BUT_GR_3_ANDCAR", Entrambi)]
        [InlineData("BUT_GR_3_ANDCAR", Sinistra)]
        [InlineData("BUT_GR_3_ANDCAR", Destra)]
        [InlineData("BUT_GR_7_CARDS", Entrambi)]
        [InlineData("BUT_GR_7_CARDS", Sinistra)]
        [InlineData("BUT_GR_7_CARDS", Destra)]
        [InlineData("BUT_GR_5_PUNTPRSIM", Entrambi)]
        [InlineData("BUT_GR_5_PUNTPRSIM", Sinistra)]
        [InlineData("BUT_GR_5_PUNTPRSIM", Destra)]
        public void CurveDeiCarichi_OgniSensoreAlSuoCarico_SoloIPiediInEsame(string cod, MonoPodalicoEnum mp)
        {
            double[] carichi = { 2.5, 5, 7.5, 10, 12.5, 15 };
            Color[] colori = { Rosso, Viola, Giallo, Celeste, Verde, Blu };
            // Zero lines of S1..S3, D1..D3 and pixels per kg for a 15 kg peak, per chart.
            int[] zero = cod.Contains("ANDCAR") ? new[] { 550, 550, 550, 550, 550, 550 }
                       : cod.Contains("CARDS") ? new[] { 275, 275, 275, 565, 565, 565 }
                       : new[] { 175, 370, 565, 175, 370, 565 };
            int scala = cod.Contains("ANDCAR") ? 16 : 5;
            Bitmap b = Disegna(NuovoGrafico(cod, NuovoEsame(mp, 100, i => new Pesata(2.5, 5, 7.5, 10, 12.5, 15))));

            for (int s = 0; s < 6; s++)
            {
                bool atteso = mp == Entrambi || (s < 3) == (mp == Sinistra);
                Assert.Equal(atteso, Colore(b, 421, zero[s] - Convert.ToInt32(carichi[s] * scala), colori[s]));
            }
        }

        [Theory]
        [InlineData(Entrambi)]
        [InlineData(Sinistra)]
        [InlineData(Destra)]
        public void AndamentoBaricentri_CoordinateNelleTreFasce(MonoPodalicoEnum mp)
        {
            // Left foot CoP (-78.8, -12) = +23.53 mm from its centre, right (78.8, -12) = -23.53, overall (0, -12):
            // a 23.53 mm peak gives 3 px/mm; bands at y 97 (overall), 292 (left), 487 (right); X blue, Y green.
            Bitmap b = Disegna(NuovoGrafico("BUT_GR_10_ANDBAR", NuovoEsame(mp, 100, i => new Pesata(10, 5, 10, 10, 5, 10))));

            Assert.True(Colore(b, 421, 97, BluX) && Colore(b, 421, 133, VerdeY));
            Assert.Equal(mp != Destra, Colore(b, 421, 221, BluX) && Colore(b, 421, 328, VerdeY));
            Assert.Equal(mp != Sinistra, Colore(b, 421, 558, BluX) && Colore(b, 421, 523, VerdeY));
        }

        [Theory]
        [InlineData("BUT_GR_6_ISTOSC", 200, 158, 242)]   // deviation from the mean X 47.76: -14 / +14 mm, 3 px per mm
        [InlineData("BUT_GR_8_STATCDP", 320, 113, 287)]  // the same in % of the mean: -29 / +29 %
        public void Istogrammi_BarreAgliScostamentiDallaMedia(string cod, int zeroY, int xMeno, int xPiu)
        {
            // Overall CoP X alternates 34.11 (left 5 kg, right 10 kg per sensor) and 61.40 (left 2.5 kg).
            Esame e = NuovoEsame(Entrambi, 100, i => i % 2 == 0 ? new Pesata(5, 5, 5, 10, 10, 10) : new Pesata(2.5, 2.5, 2.5, 10, 10, 10));
            Bitmap b = Disegna(NuovoGrafico(cod, e));

            // 50 samples per bar at 3 px per sample: 150 px tall.
            Assert.True(Colore(b, xMeno, zeroY - 60, BluX));
            Assert.True(Colore(b, xPiu, zeroY - 60, BluX));
            Assert.False(Colore(b, 185, zeroY - 60, BluX));
        }

        [Theory]
        [InlineData("BUT_GR_12_BARGEN", Entrambi, 238, 261, true, 262, 261)]   // overall CoP (-2.44, 7.8) / (2.44, 7.8), 5 px/mm
        [InlineData("BUT_GR_13_BARSD", Entrambi, 218, 132, true, 586, 132)]    // left foot (3.18, 15), right foot (-3.18, 15)
        [InlineData("BUT_GR_13_BARSD", Destra, 218, 132, false, 586, 132)]
        public void PercorsiBaricentro_EsameEdEsameSovrapposto(string cod, MonoPodalicoEnum mp, int x1, int y1, bool primo, int x2, int y2)
        {
            // Exam 1 sways between even loads and S1 12.5 kg, the overlaid exam 2 between even loads and D1 12.5 kg.
            Esame e1 = NuovoEsame(mp, 100, i => i % 2 == 0 ? Pari : new Pesata(12.5, 10, 10, 10, 10, 10));
            Esame e2 = NuovoEsame(Entrambi, 100, i => i % 2 == 0 ? Pari : new Pesata(10, 10, 10, 12.5, 10, 10));
            Grafico g = NuovoGrafico(cod, e1);
            Assert.True(g.AggiungiEsame(e2));
            Bitmap b = Disegna(g);

            Assert.Equal(primo, Colore(b, x1, y1, Blu));
            Assert.True(Colore(b, x2, y2, Verde));
        }

        [Theory]
        [InlineData("BUT_GR_9_VETAPPSD", Entrambi, true, 261, 237, 539, 190)]   // left vector (202,207)-(320,267), 5 px/mm; right (602,207)-(476,173)
        [InlineData("BUT_GR_9_VETAPPSD", Sinistra, false, 539, 190)]
        [InlineData("BUT_GR_11_ANDTEOAP", Entrambi, true, 410, 214)]  // line joining the feet (164,243)-(632,187), 3 px/mm
        public void BaricentriMediDeiPiedi_VettoriELineaDiAppoggio(string cod, MonoPodalicoEnum mp, bool atteso, params int[] xy)
        {
            // Left foot mean CoP (-78.8, -12) = (+23.53, -12) from its centre; right (77.18, 6.82) = (-25.15, 6.82).
            Bitmap b = Disegna(NuovoGrafico(cod, NuovoEsame(mp, 50, i => new Pesata(10, 5, 10, 12.5, 5, 10))));

            for (int i = 0; i < xy.Length; i += 2)
                Assert.Equal(atteso, Colore(b, xy[i], xy[i + 1], Blu));
        }

        [Fact]
        public void GraficoFFT_PiedeSinistro_BarraPiuAltaAllaFrequenzaDellOscillazione()
        {
            // The left foot sways ±26.5 mm in X around its own centre at bin 20 of 512 samples (1.95 Hz at 50 Hz).
            Esame e = NuovoEsame(Entrambi, 512, i =>
            {
                double s = 5 * Math.Sin(2 * Math.PI * 20 * i / 512);
                return new Pesata(10 + s, 10 - s, 10, 10, 10, 10);
            });
            Bitmap b = Disegna(NuovoGrafico("BUT_GR_2_FFT", e));

            // Left band (zero line y 370): the tallest bar is bin 20 of 256 at x 71 + 700·20/256, 150 px tall.
            int xMax = 0, hMax = 0, bianco = Color.White.ToArgb();
            for (int x = 71; x < 771; x++)
            {
                int h = 0;
                while (h < 190 && b.GetPixel(x, 369 - h).ToArgb() != bianco)
                    h++;
                if (h > hMax) { hMax = h; xMax = x; }
            }
            Assert.InRange(xMax, 124, 127);
            Assert.InRange(hMax, 145, 152);
        }

        [Theory]
        [InlineData(150)]
        [InlineData(148)]   // the last series short of its 50 samples is still a series
        public void Continuativo_UnPuntoPerSerie(int campioni)
        {
            // 3 series of 1 s at 50 Hz; only the 2nd sways (S1 11.25 kg every other sample): area 237.8 mm² at 2 px each.
            Esame e = NuovoEsame(Entrambi, campioni, i => i >= 49 && i < 99 && i % 2 == 1 ? new Pesata(11.25, 10, 10, 10, 10, 10) : Pari);
            e.DurataEsame_ms = 3000;
            e.IsEsameContinuativo = true;
            e.Num_RipetizioniEsameContinuativo = 3;
            Bitmap b = Disegna(NuovoGrafico("BUT_GR_14_CONTIN", e));

            // Series at x 71, 304, 537, a red line before the 2nd and the 3rd.
            Assert.True(Colore(b, 304, 300, Rosso) && Colore(b, 537, 300, Rosso));
            // Still series: area, speed variance and power 0, on the zero line (power drawn last, red).
            Assert.True(Colore(b, 71, 550, Rosso) && Colore(b, 537, 550, Rosso));
            Assert.True(Colore(b, 304, 550 - 476, Blu));
        }

        [Theory]
        [InlineData(175, 85f, 100f, 75, 130, 111)]   // BMI 22.9, WHR 0.85, WHtR 0.49
        [InlineData(160, 0f, 0f, 98, -1, -1)]        // BMI 27.3, no circumferences: no WHR / WHtR bar
        [InlineData(0, 0f, 0f, -1, -1, -1)]          // no height: error text, no bar
        public void BMI_CursoreSullaBarraAlValore(int altezza, float vita, float fianchi, int sxBMI, int sxWHR, int sxWHtR)
        {
            Color puntatore = Color.FromArgb(255, 0, 255);
            ArteBMI.Imposta(Tinta(250, 10, Color.Gray), Tinta(25, 25, puntatore));
            var p = new Paziente { Altezza_cm = altezza, CirconferenzaVita_cm = vita, CirconferenzaFianchi_cm = fianchi, Sesso = 'M' };
            // 70 kg on the platform.
            Esame e = NuovoEsame(Entrambi, 20, i => new Pesata(10, 10, 15, 10, 10, 15));
            Bitmap b = Disegna(NuovoGrafico("BUT_GR_16_BMI", e, p), new Size(350, 470));

            // The 25 px pointer spans y 31-55, 161-185, 291-315, centred at x 72 + offset on the 230 px scale.
            int[] sx = { sxBMI, sxWHR, sxWHtR }, y = { 52, 182, 312 };
            for (int k = 0; k < 3; k++)
            {
                var xs = Enumerable.Range(0, b.Width).Where(x => b.GetPixel(x, y[k]).ToArgb() == puntatore.ToArgb()).ToList();
                if (sx[k] < 0)
                    Assert.Empty(xs);
                else
                    Assert.InRange(xs.Average(), 71 + sx[k], 73 + sx[k]);
            }
        }

        [Theory]
        [InlineData(11.25, 10, 10, 10, "sx_pos_1", "dx_ok")]          // left +4.5 mm, right 0
        [InlineData(10, 12.5, 11.25, 10, "sx_neg_max", "dx_neg_1")]   // left -9.1, right -4.5
        [InlineData(12.5, 10, 10, 12.5, "sx_pos_max", "dx_pos_max")]  // left +8.4, right +9.1
        [InlineData(10, 11.25, 12.5, 10, "sx_neg_1", "dx_neg_max")]   // left -4.7, right -8.4
        public void PronoSupinazione_ImmagineDalloSpostamentoLaterale(double s13, double s2, double d13, double d2, string sx, string dx)
        {
            string[] nomi = { "sx_ok", "sx_pos_1", "sx_neg_1", "sx_pos_max", "sx_neg_max", "dx_ok", "dx_pos_1", "dx_neg_1", "dx_pos_max", "dx_neg_max" };
            string dir = Path.Combine(Path.GetTempPath(), "vf-grafici-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Img"));
            for (int k = 0; k < nomi.Length; k++)
                Tinta(187, 380, ColoreFile(k)).Save(Path.Combine(dir, "Img", "pronosup_" + nomi[k] + ".png"));
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Esame e = NuovoEsame(Entrambi, 20, i => new Pesata(s13, s2, s13, d13, d2, d13));
                Bitmap b = Disegna(NuovoGrafico("BUT_GR_15_PRONOSUP", e), new Size(350, 470));

                Assert.Equal(ColoreFile(Array.IndexOf(nomi, sx)).ToArgb(), b.GetPixel(100, 200).ToArgb());
                Assert.Equal(ColoreFile(Array.IndexOf(nomi, dx)).ToArgb(), b.GetPixel(300, 200).ToArgb());
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }

        static Color ColoreFile(int k)
        {
            return Color.FromArgb(10 + 20 * k, 200 - 15 * k, 90);
        }

        [Fact]
        public void Statistiche_OscillazioneNota_MedieEdEscursioni()
        {
            // Even loads alternate with S1 20 kg: overall CoP (0, 0) / (-8.714, 27.857), left foot (-102.33, 0) / (-92, 48.75).
            Esame e = NuovoEsame(Entrambi, 100, i => i % 2 == 0 ? Pari : new Pesata(20, 10, 10, 10, 10, 10));
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(e);
            var g = (DatiStatisticiEsame)e.DatiEsame;
            var s = (DatiStatisticiEsame)e.DatiEsameSx;
            var d = (DatiStatisticiEsame)e.DatiEsameDx;

            Assert.Equal(new[] { -4.357, 13.929, -8.714, 0, 0, 27.857, 4.357, 13.929 },
                new[] { g.Bx, g.By, g.Bxmin, g.Bxmax, g.Bymin, g.Bymax, g.ScartoQuadraticoMedioX, g.ScartoQuadraticoMedioY }.Select(v => Math.Round(v, 3)));
            Assert.Equal(65, g.PesoMedio.PesoTotale, 6);
            // Path: the 98 steps counted from the 3rd sample; mean speed over the 99 intervals at 50 Hz.
            double passo = Math.Sqrt(Math.Pow(610 / 70.0, 2) + Math.Pow(1950 / 70.0, 2));
            Assert.Equal(98 * passo, g.Lunghezza, 2);
            Assert.Equal(98 * passo * 50 / 99, g.V, 2);
            // Feet: from each foot's centre (±102.33 plate offsets), the raw mean kept in BxCentrato.
            Assert.Equal(new[] { -97.167, 5.167, 0, 10.333, 24.375, 0, 0, 0 },
                new[] { s.BxCentrato, s.Bx, s.Bxmin, s.Bxmax, s.By, d.Bx, d.Bxmin, d.Bxmax }.Select(v => Math.Round(v, 3)));

            // Cached per (patient, exam): another record with the same ids gets the same figures.
            var stesso = new Esame { IDPAZIENTE = e.IDPAZIENTE, IDESAME = e.IDESAME };
            DatiStatisticiEsame.CalcolaDatiStatisticiEsame(stesso);
            Assert.Same(e.DatiEsame, stesso.DatiEsame);
        }
    }
}
