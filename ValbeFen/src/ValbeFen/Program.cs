namespace ValbeFen
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows.Forms;
    using ValbeFen.Data;
    using ValbeFen.Pedana;

    /// <summary>
    /// Avvio del programma: cartella dati, ini, database, lingua, licenza, prima esecuzione, accesso, finestra principale.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The workgroup web services are called synchronously from this thread; under Mono a call made with the
            // forms' synchronization context installed can wait for a continuation posted back here until it times out.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Application.EnableVisualStyles();
            try
            {
                Avvia(AppDomain.CurrentDomain.BaseDirectory);
            }
            catch (CommunicationException ex)
            {
                MessageBox.Show(Istanze.Url_Workstation + "\r\n" + ex.Message, "ValbeFen");
                return;
            }
            FormLizard.GP = new GestionePedana();
            if (Istanze._DMUtente.LeggiTuttoCount() == 0)
                new StepWizardBenvenuto(null);
            ApplicaPortaCOM();
            if (Istanze.isCopiaPirata != 0 || Istanze.IsLicenzaPirata())
            {
                new StepCopiaPirata(null);
                VerificaLicenza();
            }
            if (!Istanze.isGenuine && GiorniDemoRimasti() <= 0 && Istanze.BloccaVersione)
                return;
            using (FormLogin login = new FormLogin())
                if (login.ShowDialog() != DialogResult.OK)
                    return;
            new Thread(() => new Servizio2026Manager().AggiornaTuttiIDati()) { IsBackground = true }.Start();
            Application.Run(new FormLizard());
            FormLizard.GP.ApplicationIsClosing();
            FormLizard.GP.Dispose();
            Istanze.StopDB(true, true);
        }

        /// <summary>
        /// Prepara cartella dati, ini e database e avvia le istanze (piattaforma = 0).
        /// La stringa di connessione Mono è relativa: la cartella di lavoro è quella dei dati.
        /// </summary>
        internal static void Avvia(string pathDati)
        {
            Istanze.isMono = Type.GetType("Mono.Runtime") != null;
            Istanze.UseNetworkStreamBT = Istanze.isMono;
            Istanze.PathDati = pathDati.TrimEnd(Path.DirectorySeparatorChar);
            Environment.CurrentDirectory = Istanze.PathDati;
            string ini = Path.Combine(Istanze.PathDati, "ValbeFen.ini");
            if (!File.Exists(ini) || new FileInfo(ini).Length == 0)
                Log.RiscriviValoresuIniSuper("DispositivoBT", Istanze.NomePedanaBT.TrimEnd('\0'));
            Directory.CreateDirectory(Path.Combine(Istanze.PathDati, "Data"));
            DBSchema.CreaSeMancante(Istanze.PathDati);
            Istanze.isLizardWorkgroup = Log.LeggiValoresuIni("Workgroup") == "True";
            string urlWorkstation = Log.LeggiValoresuIni("Url_Workstation");
            if (urlWorkstation.Length > 0)
                Istanze.Url_Workstation = urlWorkstation;
            Istanze.SetupLingua();
            VerificaLicenza();
            Istanze.Startup(0);
        }

        /// <summary>
        /// La porta scelta dalle procedure guidate (ini COM) passa alla comunicazione con la pedana.
        /// </summary>
        internal static void ApplicaPortaCOM()
        {
            PortaCOM.PortaCom = Log.LeggiValoresuIni("COM");
            if (Istanze.isMono && PortaCOM.PortaCom.StartsWith("/"))
                ComunicaBT.portaComPedana.PortName = PortaCOM.PortaCom;
        }

        /// <summary>
        /// Copia autentica solo con un Product Key che si decodifica nel codice dello studio.
        /// </summary>
        internal static void VerificaLicenza()
        {
            Istanze.IDSTUDIO = Uty.ParseNumericID(Log.LeggiValoresuIni("Codice Studio"));
            string pk = Genuine.GetProductKey();
            string codice = string.IsNullOrEmpty(pk) ? null : KeyMD5.DecryptPK(pk);
            Istanze.isGenuine = Istanze.IDSTUDIO != 0 && codice != null && Uty.ParseNumericID(codice) == Istanze.IDSTUDIO;
            Istanze.isCopiaPirata = (!Istanze.isGenuine && !string.IsNullOrEmpty(pk)) ? 1 : 0;
        }

        /// <summary>
        /// Giorni di prova rimasti, contati dal primo avvio senza licenza.
        /// </summary>
        internal static int GiorniDemoRimasti()
        {
            DateTime inizio;
            if (!DateTime.TryParseExact(Log.LeggiValoresuIni("InizioDemo"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out inizio))
            {
                inizio = DateTime.Today;
                Log.RiscriviValoresuIni("InizioDemo", inizio.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            }
            return Istanze.GiorniDemo - (int)(DateTime.Today - inizio).TotalDays;
        }
    }
}
