/*
 * Tests the exam screen and its displays against the platform simulator. One theory records a real
 * exam: a SimulatorePedana serves fixed loads on loopback, and GestionePedana reaches it through
 * the VALBEFEN_PEDANA_TCP variable. The saved exam is then read back from the database and
 * checked. The other tests check where GDIDisplay draws its centre line, the fallback to GDI
 * displays when DirectX is enabled, and the playback of a saved exam to a display that records
 * what it receives. Forms code runs on an STA thread through SuThreadUI, and Attendi pumps
 * messages while waiting. Static settings and the environment variable are reset in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PedanaSimulator;
using ValbeFen.Data;
using ValbeFen.Display;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using ValbeFen.Pedana;
using Xunit;
using static ValbeFen.Tests.UI;

namespace ValbeFen.Tests.Display
{
    /// <summary>The exam screen (FormEsame) with the live displays, the platform (ValbeFen.Pedana) and the platform stand-in.</summary>
    [Collection("Istanze")]
    public class DisplayTests
    {
        /// <summary>Temp data folder with the DB, the displays' art and one selected patient.</summary>
        static void NuovoPaziente()
        {
            // TestDb.Nuovo makes the temp folder the working directory, so the relative Img folder
            // is created inside it. The display images are copied there from the Img folder of the
            // test binaries.
            TestDb.Nuovo();
            Directory.CreateDirectory("Img");
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Img")))
                File.Copy(f, Path.Combine("Img", Path.GetFileName(f)));
            Istanze._DMPaziente.Insert(new Paziente { IDUTENTE = 1, Nome = "Anna", Cognome = "Rossi", Sesso = 'F', DataNascita = new DateTime(1980, 1, 1) });
            // The selected patient is the one FormEsame records for, and the one the saved exam is
            // read back under.
            Istanze.SelezionaPaziente(Istanze._DMPaziente.LeggiUltimoPaziente());
        }



        /// <summary>
        /// Records through the screen for 2 s at the simulator's loads. It checks the stored code
        /// and the 60 Hz rate, a sample count close to duration × Hz, and each sample equal to the
        /// expected loads within 0.05.
        /// </summary>
        [Theory]
        [InlineData("STAB_OA", new double[] { 10, 12, 14, 15, 9, 10 })]
        [InlineData("MONO_SX", new double[] { 10, 12, 14, 0, 0, 0 })]    // single foot: the examined (left) foot kept
        public void Esegui_RegistraSulSimulatore_SalvaDurataPerHzPesateConICarichi(string codice, double[] attesi)
        {
            double[] carichi = { 10, 12, 14, 15, 9, 10 };
            SimulatorePedana sim = new SimulatorePedana { Porta = 0, Carichi = carichi, SecondiVuoto = 2.5 };
            // Started before the data folder is made and stopped in the outer finally, whatever
            // happens in between.
            sim.Start();
            NuovoPaziente();
            // The paired "Bluetooth" platform: the stand-in on loopback, under the ini's device name.
            Environment.SetEnvironmentVariable("VALBEFEN_PEDANA_TCP", Istanze.NomePedanaBT.TrimEnd('\0') + "@127.0.0.1:" + sim.Porta);
            Istanze.UseNetworkStreamBT = true;
            // A static flag, cleared so that platform state left by an earlier test does not carry
            // over.
            ComunicaPedana.IsPedanaInizializzata = false;
            try
            {
                // Assertion failures thrown on the UI thread come back here wrapped by SuThreadUI,
                // so the test still fails.
                SuThreadUI(() =>
                {
                    GestionePedana gp = new GestionePedana();
                    try
                    {
                        StatoStep ss = new StatoStep();
                        gp.InizializzaPedana(ss);
                        // Initialization finishes asynchronously. Attendi pumps messages for up to
                        // 20 s, and on failure the message shows the step and state reached.
                        Assert.True(Attendi(gp.IsHardwareInizializzato, 20), "stato " + ss.Step + " " + ss.Stato);
                        using (FormEsame f = new FormEsame(gp))
                        {
                            f.Show();
                            TipoEsame tipo = f.cbTipoEsame.Items.Cast<TipoEsame>().First(t => t.CODESAME == codice);
                            // The shorter duration is set on the same object the combo holds, so
                            // the exam started by Esegui uses 2000 ms.
                            tipo.DurataPredefinita_ms = 2000;
                            f.cbTipoEsame.SelectedItem = tipo;
                            f.Esegui();
                            // Esegui only starts the recording. The test waits up to 30 s for
                            // EsameSelezionato to be set and shows the status label if it times
                            // out.
                            Assert.True(Attendi(() => f.EsameSelezionato != null, 30), f.lStato.Text);

                            // Read back from the database, so the checks cover what was stored,
                            // not the form's copy.
                            Esame salvato = Istanze._DMEsame.Leggi1(Istanze.IstanzaPaziente.IDPAZIENTE, f.EsameSelezionato.IDESAME);
                            Assert.Equal(codice, salvato.CODESAME);
                            Assert.Equal(60, salvato.Hz);
                            // 2000 ms at 60 Hz gives 120 samples. One sample either way is
                            // allowed, so the range is 119 to 121.
                            Assert.InRange(salvato.ListaPesate.Count, 2000 * 60 / 1000 - 1, 2000 * 60 / 1000 + 1);
                            foreach (Pesata p in salvato.ListaPesate)
                                Assert.Equal(attesi, new[] { p.S1, p.S2, p.S3, p.D1, p.D2, p.D3 }, new Vicino(0.05));
                            f.Close();
                        }
                    }
                    finally
                    {
                        // Disposed on the UI thread that created it, even when an assertion fails.
                        gp.Dispose();
                    }
                });
            }
            finally
            {
                // Clears the endpoint variable, then stops the simulator and closes the database,
                // so the next test starts without them.
                Environment.SetEnvironmentVariable("VALBEFEN_PEDANA_TCP", null);
                sim.Stop();
                TestDb.Chiudi();
            }
        }

        /// <summary>
        /// Compares doubles within a tolerance, as Assert.Equal does element by element. Every
        /// value gets the same hash, so values that are close but not identical are never split by
        /// their hash codes.
        /// </summary>
        class Vicino : IEqualityComparer<double>
        {
            readonly double tolleranza;
            public Vicino(double t) { tolleranza = t; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) <= tolleranza; }
            public int GetHashCode(double a) { return 0; }
        }

        [Fact]
        public void GDIDisplay_DisegnaIBaricentriDoveLiMettonoICarichi()
        {
            // The display loads its images from Img under the current directory, so this points
            // the working directory at the test binaries, which hold that folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Clears any exam left selected by another test.
            Istanze.IstanzaEsame = null;
            using (PictureBox pb = new PictureBox { Width = 438, Height = 450 })
            {
                GDIDisplay d = new GDIDisplay(pb) { CihamaInvokeRefresh = false };
                d.SetupDisplay(0);
                // On failure the message shows the display's last exception.
                Assert.True(d.DisplayInizialize(), d.LastException?.ToString());
                int rossoScuro = Color.DarkRed.ToArgb();

                // Even loads: each foot's centre at its sensors' centroid (∓102.33, 0); the line joining
                // the two centres runs at y = 185 - 0 + 15.
                d.StampaPesata(new Pesata(10, 10, 10, 10, 10, 10));
                // x = 219 is half of the 438-px width, midway between the two foot centres at
                // ∓102.33.
                Assert.Equal(rossoScuro, d.ScreenShot().GetPixel(219, 200).ToArgb());

                // Load on the front sensors only (S1, D1 at y = 195): the line moves up to y = 185 - 195 + 15,
                // and the previous one is repainted as trail.
                d.StampaPesata(new Pesata(20, 0, 0, 20, 0, 0));
                // 185 − 195 + 15 = 5, so the line is now at y = 5.
                Assert.Equal(rossoScuro, d.ScreenShot().GetPixel(219, 5).ToArgb());
                // The old line at y = 200 is no longer dark red, since it was repainted as trail
                // in another colour.
                Assert.NotEqual(rossoScuro, d.ScreenShot().GetPixel(219, 200).ToArgb());
                d.DisplayClose();
            }
        }

        /// <summary>
        /// With DirectX enabled, isDirectX still stays false in this environment. FormEsame then
        /// falls back to the GDI displays and gives exactly those two, in this order, to the
        /// platform's monitor list.
        /// </summary>
        [Fact]
        public void DirectXAbilitato_SenzaAdattatore_UsaIDisplayGDI()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // No patient is selected, so the form is built without one.
            Istanze.IstanzaPaziente = null;
            Istanze.AbilitaDirectX = true;
            GestionePedana gp = new GestionePedana();
            try
            {
                using (FormEsame f = new FormEsame(gp))
                {
                    Assert.False(Istanze.isDirectX);
                    Assert.IsType<GDIDisplay>(f.DisplayPedana);
                    Assert.IsType<GDIDisplayBaricentri>(f.DisplayBaricentri);
                    Assert.Equal(new IDisplay[] { f.DisplayPedana, f.DisplayBaricentri }, gp.DisplayMonitor);
                }
            }
            finally
            {
                // AbilitaDirectX is static and is switched off again for the tests that follow.
                Istanze.AbilitaDirectX = false;
                gp.Dispose();
            }
        }

        /// <summary>Records what the player hands to a display.</summary>
        class DisplayRegistratore : IDisplay
        {
            public readonly List<Pesata> Pesate = new List<Pesata>();
            public bool IsInizialized() { return true; }
            /// <summary>
            /// Locked because the player calls this from its own thread while the test reads the
            /// list on the UI thread. Null samples are skipped.
            /// </summary>
            public void StampaPesata(IPesata p) { lock (Pesate) if (p != null) Pesate.Add((Pesata)p); }
            public void SetupDisplay(int num) { }
            public void ScreenRefresh() { }
            public void DisplayReset() { }
            public void DisplayClose() { }
            public bool DisplayInizialize() { return true; }
            public Bitmap ScreenShot() { return null; }
            public void SetupEsame(IEsame es) { }
        }

        [Fact]
        public void Play_EsameSalvato_PassaAlDisplayLePesateInOrdine()
        {
            NuovoPaziente();
            try
            {
                Esame es = Istanze._DMEsame.CreaNuovoEsameIstanza(0, Istanze.IstanzaPaziente.IDPAZIENTE, 500);
                es.CODESAME = "STAB_OA";
                es.Hz = 60;
                // Thirty samples with S1 = i and D1 = 40 − i, so every sample is different and
                // their order can be checked.
                es.ListaPesate = Enumerable.Range(1, 30).Select(i => new Pesata(i, 5, 5, 40 - i, 5, 5)).ToList();
                es.GeneraDatiDaLista();
                Assert.NotNull(Istanze._DMEsame.CreaNuovoEsame(es));

                SuThreadUI(() =>
                {
                    GestionePedana gp = new GestionePedana();
                    DisplayRegistratore registratore = new DisplayRegistratore();
                    // Added before FormEsame is built, so the recorder is already in the list when
                    // playback starts.
                    gp.DisplayMonitor.Add(registratore);
                    try
                    {
                        using (FormEsame f = new FormEsame(gp))
                        {
                            f.Show();
                            // Selects the first exam in the list, which is the only one saved for
                            // this patient.
                            f.lbEsami.SelectedIndex = 0;
                            f.Play();
                            // Waits up to 10 s, reading the count under the same lock the player's
                            // thread takes.
                            Assert.True(Attendi(() => { lock (registratore.Pesate) return registratore.Pesate.Count >= 30; }, 10));
                            lock (registratore.Pesate)
                                Assert.Equal(Enumerable.Range(1, 30).Select(i => (double)i), registratore.Pesate.Take(30).Select(p => Math.Round(p.S1)));
                            f.Close();
                        }
                    }
                    finally
                    {
                        gp.Dispose();
                    }
                });
            }
            finally
            {
                // Closes the database and removes the temp folder even when the UI thread fails.
                TestDb.Chiudi();
            }
        }
    }
}
