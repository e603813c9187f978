using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using ValbeFen.Entita;
using ValbeFen.Grafici;

namespace ValbeFen.Tests.Grafici
{
    /// <summary>
    /// Exams recorded from known loads (the samples go through the saved record's 12-byte codec) and the
    /// colours of the chart pens. Loads are multiples of 1.25 kg, which the codec keeps exact.
    /// </summary>
    static class Campioni
    {
        public static readonly Color Rosso = Color.FromArgb(255, 0, 0), Viola = Color.FromArgb(178, 0, 255),
            Giallo = Color.FromArgb(196, 163, 0), Celeste = Color.FromArgb(0, 148, 255), Verde = Color.FromArgb(38, 127, 0),
            Blu = Color.FromArgb(0, 19, 127), BluX = Color.FromArgb(0, 0, 180), VerdeY = Color.FromArgb(0, 180, 0);

        /// <summary>10 kg on every sensor: each foot's centre of pressure at its centre, overall at (0, 0).</summary>
        public static Pesata Pari { get { return new Pesata(10, 10, 10, 10, 10, 10); } }

        static int ultimoId = 900000;

        static Campioni()
        {
            Grafico.SetBackColor(Color.White);
        }

        public static Esame NuovoEsame(MonoPodalicoEnum mp, int n, Func<int, Pesata> campione, double hz = 50)
        {
            var lista = new List<Pesata>();
            for (int i = 0; i < n; i++)
                lista.Add(campione(i));
            return new Esame
            {
                IDPAZIENTE = 1, IDESAME = Interlocked.Increment(ref ultimoId), CODESAME = "STAB_OA", Hz = hz, MonoPodalico = mp,
                DurataEsame_ms = (int)(n * 1000 / hz), DatiPesate = Esame.GeneraDati(lista)
            };
        }

        public static Grafico NuovoGrafico(string cod, Esame e, Paziente p = null)
        {
            return Grafico.FromTipoGrafico(new TipoGrafico(cod), p ?? new Paziente(), e, new Size(800, 600));
        }

        /// <summary>The chart as the window shows it: ZoomTo the size at zoom 1, then RefreshGrafico.</summary>
        public static Bitmap Disegna(Grafico g, Size s)
        {
            g.ZoomTo(s, 1f);
            return g.RefreshGrafico();
        }

        public static Bitmap Disegna(Grafico g)
        {
            return Disegna(g, new Size(800, 600));
        }

        /// <summary>True when a pixel of colour c lies within 1 px of (x, y).</summary>
        public static bool Colore(Bitmap b, int x, int y, Color c)
        {
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                {
                    int px = x + dx, py = y + dy;
                    if (px >= 0 && py >= 0 && px < b.Width && py < b.Height && b.GetPixel(px, py).ToArgb() == c.ToArgb())
                        return true;
                }
            return false;
        }

        public static Bitmap Tinta(int w, int h, Color c)
        {
            var b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(c);
            return b;
        }
    }

    /// <summary>Sets the BMI card's art (bars, pointer) for a test, whatever the program set before.</summary>
    sealed class ArteBMI : GraficoBMI
    {
        ArteBMI() : base(null, null, 0) { }

        public static void Imposta(Bitmap barra, Bitmap puntatore)
        {
            bmi_bar = bmi_bar_red = bmi_bar_brown = barra;
            pointer_small = puntatore;
        }
    }
}
