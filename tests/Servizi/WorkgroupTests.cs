/*
 * Runs the data facades in workgroup mode against a separate WorkstationServer process. The
 * constructor picks a free loopback port and starts the server with that URL and a server data
 * folder; it waits for the server's first output line, then sets workgroup mode and calls
 * Istanze.Startup so the facades point at the server. The tests write through Istanze's facades
 * and read back through new ones, check that the local file holds none of those rows once
 * workgroup mode is off, and check that a dead server surfaces a CommunicationException. Dispose
 * kills the server if it is still running and closes the database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using ValbeFen.Data;
using ValbeFen.Entita;
using Xunit;

namespace ValbeFen.Tests
{
    /// <summary>
    /// The facades in workgroup mode against the workstation stand-in, run as its own process on
    /// loopback with its own data folder (in-process, Mono's WCF server starves the test host's thread pool).
    /// </summary>
    [Collection("Istanze")]
    public class WorkgroupTests : IDisposable
    {
        /// <summary>
        /// One server process per test; it is killed in Dispose, or earlier by the test that stops
        /// it on purpose.
        /// </summary>
        readonly Process server;

        public WorkgroupTests()
        {
            string dir = TestDb.Nuovo();
            Istanze.Url_Workstation = "http://127.0.0.1:" + PortaLibera() + "/";
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkstationServer.exe");
            string argomenti = Istanze.Url_Workstation + " \"" + Path.Combine(dir, "server") + "\"";
            // The Mono.Runtime type exists only under Mono. There the current process's executable
            // is started with the server exe as its first argument; elsewhere the exe is started
            // directly.
            server = Process.Start(Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + exe + "\" " + argomenti) { UseShellExecute = false, RedirectStandardOutput = true }
                : new ProcessStartInfo(exe, argomenti) { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the first line. It returns null if the server exits before
            // writing one, which fails the test here.
            Assert.NotNull(server.StandardOutput.ReadLine()); // written once every service is open
            // As a program start with ini Workgroup=True: the facades are built for the server.
            Istanze.isLizardWorkgroup = true;
            Istanze.Startup(0);
        }

        public void Dispose()
        {
            Istanze.isLizardWorkgroup = false;
            // The server may already have been killed by a test, so Kill is skipped in that case,
            // and WaitForExit makes sure the process is gone before the database closes.
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
            TestDb.Chiudi();
        }

        internal static int PortaLibera()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped right away so the
            // server can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        /// <summary>
        /// Every field is set, including a 20 by 10 bitmap and a BitArr with its high bit set, so
        /// the round trip checks that each value type crosses the server unchanged.
        /// </summary>
        static Paziente NuovoPaziente(string cognome)
        {
            return new Paziente
            {
                IDUTENTE = 1, Nome = "Luca", Cognome = cognome, Sesso = 'M', DataNascita = new DateTime(1975, 3, 9),
                Altezza_cm = 181, Peso_g = 79500, Fumatore = true, Note = "lombalgia", BitArr = 0x80000002u, Foto = new Bitmap(20, 10)
            };
        }

        [Fact]
        public void PazienteEdEsameConPesate_ScrittiViaServer_RilettiUgualiDaUnAltroFacade()
        {
            Assert.True(Istanze._DMPaziente.Insert(NuovoPaziente("Verdi")));
            // A new DMPaziente reads the row back, not the facade that wrote it, and finds it with
            // a lowercase search.
            Paziente p = Assert.Single(new DMPaziente().LeggiCercaCognome(1, "verdi"));
            Assert.Equal(new object[] { "Luca", "Verdi", 'M', new DateTime(1975, 3, 9), 181, 79500, true, "lombalgia", 0x80000002u, new Size(20, 10) },
                new object[] { p.Nome, p.Cognome, p.Sesso, p.DataNascita, p.Altezza_cm, p.Peso_g, p.Fumatore, p.Note, p.BitArr, p.Foto.Size });

            var pesate = new List<Pesata>();
            // 200 readings whose byte pairs vary with i, so the comparison after the round trip
            // can catch a shifted or swapped value.
            for (byte i = 0; i < 200; i++)
                pesate.Add(new Pesata
                {
                    S1 = Pesata.GetPesoBytes(i, 3), S2 = Pesata.GetPesoBytes(9, i), S3 = Pesata.GetPesoBytes((byte)(i / 2), 1),
                    D1 = Pesata.GetPesoBytes(1, 1), D2 = Pesata.GetPesoBytes(i, 0), D3 = Pesata.GetPesoBytes(0, (byte)(i % 7))
                });
            Esame es = Istanze._DMEsame.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, p.IDPAZIENTE, 30000);
            es.CODESAME = "STAB_OA";
            es.MonoPodalico = MonoPodalicoEnum.Destra;
            es.ListaPesate = pesate;
            es.GeneraDatiDaLista();
            // On the fresh server file the first exam gets IDESAME 1.
            Assert.Equal(1, Istanze._DMEsame.CreaNuovoEsame(es).IDESAME);

            Esame letto = new DMEsame().Leggi1(p.IDPAZIENTE, 1);
            Assert.Equal(new object[] { "STAB_OA", es.Data, 30000, MonoPodalicoEnum.Destra, EsameStatoEnum.InAttesa },
                new object[] { letto.CODESAME, letto.Data, letto.DurataEsame_ms, letto.MonoPodalico, letto.Stato });
            // Both the raw DatiPesate and the list decoded from them must match, checked by count
            // and at index 123.
            Assert.Equal(es.DatiPesate, letto.DatiPesate);
            Assert.Equal(pesate.Count, letto.ListaPesate.Count);
            Assert.Equal(pesate[123].S2, letto.ListaPesate[123].S2);
            Assert.Equal(1, new DMEsame().LeggiTuttoCount(p.IDPAZIENTE));
            Assert.Single(new DMEsame().LeggiTuttoPerCanale(es.Canale, 0, 10));
            Assert.Empty(new DMEsame().LeggiTuttoPerCanale(es.Canale + 1, 0, 10));
            // Passing the exam's own Data.Ticks as the lower bound returns nothing, so a record
            // stamped exactly at that bound is not listed.
            Assert.Empty(new DMEsame().LeggiTuttoPerCanale(es.Canale, es.Data.Ticks, 10));

            // A bio exam saved as the exam window does, listed back with its game's type (exam window list).
            EsameBio bio = Istanze._DMEsameBio.CreaNuovoEsameIstanza(Istanze.IDSTUDIO, p.IDPAZIENTE, 30000, "BIOPOS");
            bio.CODESAME = "BIOPOS";
            Assert.NotNull(Istanze._DMEsameBio.CreaNuovoEsame(bio));
            // LeggiTutto returns the exam as EsameBioPostura, the type that goes with the BIOPOS
            // code.
            Assert.Equal("BIOPOS", Assert.IsType<EsameBioPostura>(Assert.Single(new DMEsameBio().LeggiTutto(p.IDPAZIENTE))).CODESAME);

            // The records live in the server's file, not in this machine's.
            Istanze.isLizardWorkgroup = false;
            // With workgroup mode off, a new facade reads the local file, where the patient was
            // never written.
            Assert.Empty(new DMPaziente().LeggiCercaCognome(1, "verdi"));
        }

        [Fact]
        public void Benvenuto_PrimoUtenteSulServer_SenzaPasswordNellIni()
        {
            try
            {
                // The second Destro(1) picks the first language, and equal passwords pass on the
                // first try.
                ProgrammaTests.Guida(() => new StepWizardBenvenuto(null),
                    ProgrammaTests.Destro(1), ProgrammaTests.Destro(1), ProgrammaTests.Destro(0, "anna", "uno", "uno"),
                    ProgrammaTests.Sinistro, ProgrammaTests.Destro());
            }
            finally
            {
                // The wizard changes culture and language, so both are reset even when the wizard
                // fails.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Lingue.Culture = null;
            }
            Assert.Equal("uno", new DMUtente().LeggiCercaUsername("anna").Password);
            // The password is read back from the server and does not appear anywhere in the local
            // ini.
            Assert.DoesNotContain("uno", File.ReadAllText(Path.Combine(Istanze.PathDati, "ValbeFen.ini")));
        }

        [Fact]
        public void ServerSpento_LaChiamataFallisceENonScriveInLocale()
        {
            // The server is stopped before any call is made through the facades.
            server.Kill();
            server.WaitForExit();

            // Nothing in the facades catches: the caller gets the communication error, no local fallback.
            Assert.ThrowsAny<CommunicationException>(() => Istanze._DMPaziente.Insert(NuovoPaziente("Neri")));
            Istanze.isLizardWorkgroup = false;
            // Reads the local file directly to show that the failed insert did not write there
            // either.
            Assert.Empty(Istanze._DMPaziente.LeggiCercaCognome(1, "neri"));
        }
    }
}
