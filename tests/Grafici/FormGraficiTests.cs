using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValbeFen.Data;
using ValbeFen.Entita;
using ValbeFen.Grafici;
using ValbeFen.Pedana;
using Xunit;
using static ValbeFen.Tests.Grafici.Campioni;

namespace ValbeFen.Tests.Grafici
{
    /// <summary>The chart window of a saved exam, on a fresh data folder holding the program's chart art.</summary>
    [Collection("Istanze")]
    public class FormGraficiTests : IDisposable
    {
        readonly Paziente paziente;
        readonly List<Esame> salvati;

        public FormGraficiTests()
        {
            string dir = TestDb.Nuovo();
            foreach (string arte in new[] { "img", "Img" })
            {
                Directory.CreateDirectory(Path.Combine(dir, arte));
                foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arte)))
                    File.Copy(f, Path.Combine(dir, arte, Path.GetFileName(f)));
            }
            DatiStatisticiEsame.SvuotaCache();

            Istanze._DMPaziente.Insert(new Paziente { IDUTENTE = 1, Nome = "Anna", Cognome = "Neri", Sesso = 'F', Altezza_cm = 168, DataNascita = new DateTime(1980, 5, 17) });
            paziente = Istanze._DMPaziente.LeggiUltimoPaziente();
            // A continuous exam (3 × 1 s, the 2nd second swaying) and a swaying one to overlay.
            Salva(150, i => i >= 49 && i < 99 && i % 2 == 1 ? new Pesata(11.25, 10, 10, 10, 10, 10) : Pari, true);
            Salva(100, i => i % 2 == 0 ? Pari : new Pesata(10, 10, 10, 12.5, 10, 10), false);
            salvati = Istanze._DMEsame.LeggiTutto(paziente.IDPAZIENTE).OrderBy(e => e.IDESAME).ToList();
        }

        public void Dispose()
        {
            TestDb.Chiudi();
        }

        void Salva(int n, Func<int, Pesata> campione, bool continuativo)
        {
            Esame es = Istanze._DMEsame.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, paziente.IDPAZIENTE, n * 20);
            es.CODESAME = "STAB_OA";
            es.Hz = 50;
            es.IsEsameContinuativo = continuativo;
            es.Num_RipetizioniEsameContinuativo = 3;
            es.ListaPesate = Enumerable.Range(0, n).Select(campione).ToList();
            es.GeneraDatiDaLista();
            Istanze._DMEsame.CreaNuovoEsame(es);
        }

        static byte[] Pixel(Bitmap b)
        {
            BitmapData d = b.LockBits(new Rectangle(Point.Empty, b.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixel = new byte[d.Stride * d.Height];
            Marshal.Copy(d.Scan0, pixel, 0, pixel.Length);
            b.UnlockBits(d);
            return pixel;
        }

        [Fact]
        public void OgniGraficoOfferto_MostraLEsameAllaMisuraDellaFinestra()
        {
            using (var f = new FormGrafici(paziente, salvati[0]))
            {
                f.Show();
                Application.DoEvents();

                // Offered: the UI list less the three codes without a chart class.
                var attesi = TipoGrafico.GetListaGrafici(false).Select(t => t.CodGrafico).Except(new[] { "BUT_GR_1_RIEPCAR", "BUT_GR_4_DATIBAT", "BUT_GR_X_PEDANA" });
                Assert.Equal(attesi, f.lbGrafici.Items.Cast<TipoGrafico>().Select(t => t.CodGrafico));
                for (int i = 0; i < f.lbGrafici.Items.Count; i++)
                {
                    f.lbGrafici.SelectedIndex = i;
                    Application.DoEvents();
                    var tg = (TipoGrafico)f.lbGrafici.Items[i];
                    Grafico atteso = Grafico.FromTipoGrafico(tg, paziente, salvati[0], new Size(800, 600));
                    Assert.Equal(Pixel(atteso.ZoomTo(f.pnGrafico.ClientSize, 1f)), Pixel((Bitmap)f.pbGrafico.Image));
                    Assert.Equal(!atteso.DisattivaLegenda, f.pbLegenda.Visible && f.pbLegenda.Image != null);
                }

                // Redrawn to the new size on resize.
                f.ClientSize = new Size(700, 500);
                Application.DoEvents();
                Size area = f.pnGrafico.ClientSize, img = f.pbGrafico.Image.Size;
                Assert.True(img.Width == area.Width || img.Height == area.Height);
            }
        }

        [Fact]
        public void SovrapposizioneDiUnAltroEsame_EZoomARiquadro()
        {
            using (var f = new FormGrafici(paziente, salvati[0]))
            {
                f.Show();
                f.lbGrafici.SelectedItem = f.lbGrafici.Items.Cast<TipoGrafico>().Single(t => t.CodGrafico == "BUT_GR_12_BARGEN");
                Application.DoEvents();

                // The other saved exam of the patient, overlaid in the second colour.
                Assert.Equal(salvati[1].IDESAME, Assert.Single(f.cbEsami.Items.Cast<Esame>()).IDESAME);
                f.bSovrapponi.PerformClick();
                Assert.Equal(2, f.GraficoCorrente.IstanzaEsami.Count);
                Assert.True(Colore((Bitmap)f.pbGrafico.Image, f.GraficoCorrente.x(262), f.GraficoCorrente.y(261), Verde));

                // Dragging draws the box; releasing zooms on it.
                int larghezza = f.pbGrafico.Image.Width;
                f.pbGrafico_MouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
                f.pbGrafico_MouseMove(null, new MouseEventArgs(MouseButtons.Left, 0, 220, 170, 0));
                Assert.True(Colore((Bitmap)f.pbGrafico.Image, 120, 20, Rosso));
                f.pbGrafico_MouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, 220, 170, 0));
                Assert.True(f.Zoom > 1);
                Assert.True(f.pbGrafico.Image.Width > larghezza);

                // The BMI card offers neither overlay nor zoom.
                f.lbGrafici.SelectedItem = f.lbGrafici.Items.Cast<TipoGrafico>().Single(t => t.CodGrafico == "BUT_GR_16_BMI");
                Assert.False(f.bSovrapponi.Enabled || f.bZoom.Enabled);
            }
        }
    }
}
