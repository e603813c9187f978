/*
 * Drives the program's start-up, its wizards, the login, the patient window and the platform link
 * end to end against a fresh test database that the constructor creates and Dispose closes.
 * Wizards run through Guida, which starts the wizard and lets a WinForms timer play one page
 * action per tick; Destro and Sinistro build those actions, and WorkgroupTests reuses all three.
 * The tests share static state in Istanze, the ini and Lingue, so Dispose resets culture and
 * language, and the platform test restores its timeout, environment variable and tare in a finally
 * block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PedanaSimulator;
using ValbeFen.Data;
using ValbeFen.Entita;
using ValbeFen.Pedana;
using Xunit;
using static ValbeFen.Tests.UI;

namespace ValbeFen.Tests
{
    /// <summary>
    /// The program's start and its windows: wizards driven through IGenericStep on the real FormGenericStep.
    /// </summary>
    [Collection("Istanze")]
    public class ProgrammaTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each Fact, so every test starts on its own empty
        /// database.
        /// </summary>
        public ProgrammaTests() { TestDb.Nuovo(); }

        public void Dispose()
        {
            TestDb.Chiudi();
            // Wizard pages can switch the thread culture and the program language, so both are
            // reset to keep them from reaching the next test.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Lingue.Culture = null;
        }

        /// <summary>
        /// Runs a wizard (its ctor blocks in ShowDialog) while a timer plays one action per page;
        /// the first-run and self-check windows are closed as they open.
        /// </summary>
        internal static void Guida(Action avvia, params Action<FormGenericStep>[] passi)
        {
            // i counts the page actions played so far. attesa counts the ticks on which nothing
            // was done and is never reset; past 100 such ticks (about 4 s at 40 ms) every open
            // form is closed, so a stuck wizard ends instead of hanging the run.
            int i = 0, attesa = 0;
            // A WinForms timer ticks on the UI thread's message loop, which the wizard's
            // ShowDialog keeps pumping, so ticks keep arriving while avvia is blocked.
            using (var t = new System.Windows.Forms.Timer { Interval = 40 })
            {
                t.Tick += delegate
                {
                    // The last visible form in OpenForms is taken as the window currently on top.
                    Form attiva = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    // These two windows are closed without using up a page action, so the action
                    // list counts wizard pages only.
                    if (attiva is FormPrimaEsecuzione || attiva is FormAutodiagnosi)
                        attiva.Close();
                    else if (attiva is FormGenericStep && i < passi.Length)
                        attiva.BeginInvoke(passi[i++], attiva);   // outside the tick: a page may open a modal window
                    else if (++attesa > 100)
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                };
                // The timer has to run before avvia, because avvia does not return until the
                // wizard closes.
                t.Start();
                avvia();
            }
            // Fails when the wizard closed before every action was played, for example when a page
            // was skipped.
            Assert.Equal(passi.Length, i);
        }

        /// <summary>
        /// rb is 1-based, and 0 leaves the radio buttons alone: Destro(2) checks RB[1]. The tb
        /// strings fill TB[0], TB[1] and so on in order, then the right button is clicked.
        /// </summary>
        internal static Action<FormGenericStep> Destro(int rb = 0, params string[] tb)
        {
            return f =>
            {
                if (rb > 0) f.RB[rb - 1].Checked = true;
                for (int i = 0; i < tb.Length; i++) f.TB[i].Text = tb[i];
                f.bDestro.PerformClick();
            };
        }

        /// <summary>
        /// Clicks the left button and changes nothing else on the page.
        /// </summary>
        internal static readonly Action<FormGenericStep> Sinistro = f => f.bSinistro.PerformClick();

        [Fact]
        public void AvvioSuCartellaNuovaCreaIniDatabaseECataloghi()
        {
            // A new unique folder, so Avvia finds no ini and no data and has to create them.
            string dir = Path.Combine(Path.GetTempPath(), "vf-avvio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Program.Avvia(dir);
            Assert.True(File.Exists(Path.Combine(dir, "Data", "LizardDB.sdb")));
            Assert.Equal("Lizard", Log.LeggiValoresuIni("DispositivoBT"));
            Assert.Equal(string.Empty, Log.LeggiValoresuIni("UrlServizio2026"));   // the service's own address applies
            // The expected platform name ends in a NUL character.
            Assert.Equal("Lizard\0", Istanze.NomePedanaBT);
            Assert.NotEmpty(Istanze.IstanzaTipoEsami);
            // A freshly created database has no users.
            Assert.Equal(0, Istanze._DMUtente.LeggiTuttoCount());
        }

        [Fact]
        public void BenvenutoScriveLinguaECreaUtenteDopoPasswordDiverse()
        {
            // When the passwords differ the wizard stays on the same page, so the next action sets
            // only the two password boxes and keeps "anna" in TB[0].
            Guida(() => new StepWizardBenvenuto(null),
                Destro(1),                          // Si
                Destro(2),                          // English -> ini, first-run window
                Destro(0, "anna", "uno", "due"),    // passwords differ
                f => { f.TB[1].Text = "uno"; f.TB[2].Text = "uno"; f.bDestro.PerformClick(); },
                Sinistro,                           // no connection set up
                Destro());                          // end
            Assert.Equal("EN", Log.LeggiValoresuIni("Lingua"));
            Assert.Equal("en", Lingue.Culture.TwoLetterISOLanguageName);
            Assert.False(StepWizardBenvenuto.DatiDbPresenti);
            Assert.Equal("uno", Istanze._DMUtente.LeggiCercaUsername("anna").Password);
        }

        [Fact]
        public void SerialeImpostataAManoScriveCOM()
        {
            // The four actions pass the empty port search, choose manual entry, type the number
            // and finish.
            Guida(() => new StepWizardSerial(null, null),
                Destro(),             // no serial port found under Mono
                Destro(1),            // set it by hand
                Destro(0, "4"),
                Destro());
            // Typing "4" ends up as "COM4" in both the ini and PortaCOM.
            Assert.Equal("COM4", Log.LeggiValoresuIni("COM"));
            Assert.Equal("COM4", PortaCOM.PortaCom);
        }

        [Fact]
        public void BluetoothAutodiagnosiSenzaRadioPoiPortaAutomatica()
        {
            // The GestionePedana handed to the wizard is disposed once the wizard returns.
            using (var gp = new GestionePedana())
                Guida(() => new StepWizardBT(null, true, gp),
                    Destro(),         // -> self-check page
                    Destro(),         // self-check window (closed) -> result page
                    Destro(),         // -> port search: none
                    Destro(2),        // set it by hand
                    Destro(0, "3"),
                    Destro(2),        // let the program find the platform
                    Destro());
            // Without a radio the self-check records NonTrovata. The last choice lets the program
            // find the platform, which overwrites the port 3 typed earlier with "AUTO".
            Assert.Equal(StatoPerAutodiagnosi.NonTrovata, Istanze.isAutodiagnosiHardwareBTFound);
            Assert.Equal("AUTO", Log.LeggiValoresuIni("COM"));
        }

        [Fact]
        public void ProductKeyCheNonDaIlCodiceStudioNonEGenuino()
        {
            // The studio code is written before the check, so the key entered later is compared
            // against it.
            Log.RiscriviValoresuIni("Codice Studio", "1234");
            Program.VerificaLicenza();
            Assert.False(Istanze.isGenuine);
            Assert.Equal(0, Istanze.isCopiaPirata);      // no key: demo
            Assert.Equal(Istanze.GiorniDemo, Program.GiorniDemoRimasti());   // a fresh ini starts the demo today

            const string chiave = "A01-77-88-99-65-66";
            try
            {
                Guida(() => new StepCopiaPirata(null),
                    Destro(),
                    Destro(1),        // I want to buy / have a key
                    Destro(1),        // I have a new product key
                    f => { f.TB[1].Text = chiave; f.bDestro.PerformClick(); },
                    Destro());
                // The key typed in the wizard is saved to the ini, and Genuine reads the same
                // value back.
                Assert.Equal(chiave, Log.LeggiValoresuIni("Product Key"));
                Assert.Equal(chiave, Genuine.GetProductKey());
                Program.VerificaLicenza();
                // With a key that does not give this studio code, the copy stays not genuine and
                // isCopiaPirata changes from 0, the demo state, to 1.
                Assert.False(Istanze.isGenuine);
                Assert.Equal(1, Istanze.isCopiaPirata);
            }
            finally
            {
                // Removes the values the key check may leave under the current user, so later runs
                // start with no key. The ?. operator covers a missing key, and passing false to
                // DeleteValue ignores a missing value.
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\ValbeFen", true))
                    k?.DeleteValue("ProductKey", false);
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Terminal Server Client", true))
                {
                    k?.DeleteValue("Boot", false);
                    k?.DeleteValue("Cai", false);
                }
            }
        }

        [Fact]
        public void LoginRifiutaPasswordErrataEAccettaQuellaGiusta()
        {
            Istanze._DMUtente.Insert(new Utente { Username = "bruno", Password = "segreta" });
            using (var login = new FormLogin())
            {
                login.tbNome.Text = "bruno";
                login.tbPassword.Text = "sbagliata";
                // A wrong password leaves DialogResult at None, so the window stays open and no
                // user is set.
                login.Accedi();
                Assert.Equal(DialogResult.None, login.DialogResult);
                Assert.Null(Istanze.IstanzaUtente);
                login.tbPassword.Text = "segreta";
                login.Accedi();
                Assert.Equal(DialogResult.OK, login.DialogResult);
                Assert.Equal("bruno", Istanze.IstanzaUtente.Username);
            }
        }

        [Fact]
        public void PazienteCreatoTrovatoESelezionato()
        {
            Istanze._DMUtente.Insert(new Utente { Username = "carla", Password = "x" });
            // The patient is saved for the logged-in user; it is looked up below under
            // sel.IDUTENTE.
            Assert.True(Istanze.Login("carla", "x"));
            using (var f = new FormLizard())
            {
                f.tbNome.Text = "Mario";
                f.tbCognome.Text = "Rossi";
                f.cbSesso.SelectedItem = 'F';
                f.nAltezza.Value = 180;
                // 180 cm and 72.5 kg are stored as Altezza_cm 180 and Peso_g 72500.
                f.nPeso.Value = 72.5m;
                f.NuovoPaziente();
                Paziente p = Assert.Single(f.lbPazienti.Items.Cast<Paziente>());
                f.SelezionaPaziente(p);
            }
            Paziente sel = Istanze.IstanzaPaziente;
            Assert.Equal("Rossi", sel.Cognome);
            Assert.Equal('F', sel.Sesso);
            Assert.Equal(180, sel.Altezza_cm);
            Assert.Equal(72500, sel.Peso_g);
            // The lowercase fragment "ross" finds "Rossi", so the surname search is not exact and
            // not case-sensitive.
            Assert.Equal(sel.IDPAZIENTE, Istanze._DMPaziente.LeggiCercaCognome(sel.IDUTENTE, "ross").Single().IDPAZIENTE);
        }

        [Fact]
        public void ConnettiETara_OgniVoltaTaraDiNuovo_PoiCollegamentoPersoNelloStato()
        {
            Istanze._DMUtente.Insert(new Utente { Username = "dora", Password = "x" });
            Assert.True(Istanze.Login("dora", "x"));
            double[] dieci = { 10, 10, 10, 10, 10, 10 };
            // The simulator starts on port 0 and sim.Porta then holds the port it actually took;
            // every sensor reads 2.5 kg empty for 60 s.
            SimulatorePedana sim = new SimulatorePedana { Porta = 0, Vuoto = new[] { 2.5, 2.5, 2.5, 2.5, 2.5, 2.5 }, SecondiVuoto = 60 };
            sim.Start();
            // The variable sends the platform link over TCP to the simulator on loopback instead
            // of Bluetooth.
            Environment.SetEnvironmentVariable("VALBEFEN_PEDANA_TCP", "127.0.0.1:" + sim.Porta);
            Istanze.UseNetworkStreamBT = true;
            int timeout = ComunicaBT.ReadTimeout_ms;
            ComunicaBT.ReadTimeout_ms = 2000;    // a silent link fails after 2 s instead of 30
            try
            {
                SuThreadUI(() =>
                {
                    FormLizard.GP = new GestionePedana();
                    using (FormLizard f = new FormLizard())
                    {
                        f.Show();
                        f.ConnettiPedana();
                        // The first connection tares at 2.50 kg on each sensor and shows it in the
                        // status label.
                        Assert.True(Attendi(() => f.lPedana.Text.Contains("tarata, kg S 2.50 2.50 2.50 D 2.50"), 20), f.lPedana.Text);

                        // The platform again, empty at 4 kg, then 10 kg on each sensor: a new tare reads the loads.
                        FormLizard.GP.DisconnettiHardware();
                        sim.Stop();
                        // Same port, but now empty at 4 kg and loaded with 10 kg after 2.5 s.
                        // Reconnecting must tare again, so the label shows 4.00 instead of keeping
                        // 2.50.
                        sim = new SimulatorePedana { Porta = sim.Porta, Vuoto = new[] { 4.0, 4, 4, 4, 4, 4 }, Carichi = dieci, SecondiVuoto = 2.5 };
                        sim.Start();
                        Assert.True(Attendi(() => !FormLizard.GP.IsHardwareConnesso(), 10));
                        f.ConnettiPedana();
                        Assert.True(Attendi(() => f.lPedana.Text.Contains("tarata, kg S 4.00 4.00 4.00 D 4.00"), 20), f.lPedana.Text);
                        Pesata ultima = null;
                        ((GestionePedana)FormLizard.GP).PesataLetta += (s, e) => ultima = e.PesataLetta;
                        // Waits for S1 above 5 so that readings taken while still empty are
                        // skipped.
                        Assert.True(Attendi(() => ultima != null && ultima.S1 > 5, 10));
                        // All six sensors, in S1 to D3 order and rounded to 0.1, must read the
                        // configured 10.
                        Assert.Equal(dieci, new[] { ultima.S1, ultima.S2, ultima.S3, ultima.D1, ultima.D2, ultima.D3 }.Select(v => Math.Round(v, 1)));

                        // The platform falls silent: the main window's poll drops the link and says so.
                        sim.Guasto("stallo");
                        Assert.True(Attendi(() => f.lPedana.Text.Contains("collegamento perso"), 15), f.lPedana.Text);
                        Assert.True(Attendi(() => !FormLizard.GP.IsHardwareConnesso(), 10));
                        f.Close();
                    }
                    // GP is disposed only after the form that uses it has closed.
                    FormLizard.GP.Dispose();
                });
            }
            finally
            {
                // Restores every static the test changed, so later tests do not connect over TCP
                // or inherit a tare.
                ComunicaBT.ReadTimeout_ms = timeout;
                Environment.SetEnvironmentVariable("VALBEFEN_PEDANA_TCP", null);
                ComunicaPedana.IsPedanaInizializzata = false;
                ComunicaPedana.Tara = null;
                FormLizard.GP = null;
                sim.Stop();
            }
        }
    }
}
