using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using PedanaSimulator;
using ValbeFen.Data;
using ValbeFen.Entita;
using ValbeFen.Pedana;
using Xunit;
using static ValbeFen.Tests.UI;

namespace ValbeFen.Tests.Pedana
{
    /// <summary>The platform (ValbeFen.Pedana) against the platform stand-in on loopback, reached through the Bluetooth stand-in.</summary>
    [Collection("Istanze")]
    public class PedanaTests
    {
        /// <summary>A fresh data folder (ini DispositivoBT gives Istanze.NomePedanaBT) and what the program's
        /// start sets for the platform stand-in.</summary>
        static void Imposta(int porta)
        {
            TestDb.Nuovo();
            Environment.SetEnvironmentVariable("VALBEFEN_PEDANA_TCP", "127.0.0.1:" + porta);
            Istanze.UseNetworkStreamBT = true;
            ComunicaPedana.IsPedanaInizializzata = false;
            ComunicaPedana.Tara = null;
        }

        static void Pulisci()
        {
            Environment.SetEnvironmentVariable("VALBEFEN_PEDANA_TCP", null);
            ComunicaPedana.IsPedanaInizializzata = false;
            ComunicaPedana.Tara = null;
            TestDb.Chiudi();
        }



        static double[] Valori(Pesata p) { return new[] { p.S1, p.S2, p.S3, p.D1, p.D2, p.D3 }; }

        [Fact]
        public void InizializzaPedana_TaraDelVuoto_PoiLetturaGrezzaConICarichi()
        {
            double[] vuoto = { 1.5, 2, 2.5, 3, 3.5, 4 };
            double[] carichi = { 10, 12, 14, 15, 9, 10 };
            SimulatorePedana sim = new SimulatorePedana { Porta = 0, Vuoto = vuoto, Carichi = carichi, SecondiVuoto = 2.5 };
            sim.Start();
            Imposta(sim.Porta);
            try
            {
                SuThreadUI(() =>
                {
                    GestionePedana gp = new GestionePedana();
                    try
                    {
                        StatoStep ss = new StatoStep();
                        gp.InizializzaPedana(ss);
                        Assert.True(Attendi(gp.IsHardwareInizializzato, 20), "stato " + ss.Step + " " + ss.Stato);
                        Pesata tara = gp.GetValoriTara();
                        Assert.All(Valori(tara).Zip(vuoto, (t, v) => t - v), d => Assert.InRange(d, -0.02, 0.02));

                        List<Pesata> pesate = new List<Pesata>();
                        gp.PesataLetta += (s, e) => pesate.Add(e.PesataLetta);
                        Assert.True(Attendi(gp.StartLetturaGrezza, 5));
                        // Raw samples (not tared): the loads come on SecondiVuoto after the connection.
                        Assert.True(Attendi(() => pesate.Count(p => p.D1 > vuoto[3] + 1) >= 10, 10));
                        Pesata ultima = pesate.Last();
                        Assert.Equal(carichi[0] + carichi[1] + carichi[2], ultima.S1 + ultima.S2 + ultima.S3 - (tara.S1 + tara.S2 + tara.S3), 0.05);
                        Assert.Equal(carichi[3] + carichi[4] + carichi[5], ultima.D1 + ultima.D2 + ultima.D3 - (tara.D1 + tara.D2 + tara.D3), 0.05);
                    }
                    finally
                    {
                        gp.Dispose();
                    }
                });
            }
            finally
            {
                sim.Stop();
                Pulisci();
            }
        }

        [Fact]
        public void Decodifica_ScartaChecksumErratoEMarcatoreFinaleErrato()
        {
            double[] a = { 1, 2, 3, 4, 5, 6 }, b = { 6, 5, 4, 3, 2, 1 };
            byte[] crcErrato = SimulatorePedana.Frame(false, a);
            crcErrato[13]++;
            byte[] fineErrata = SimulatorePedana.Frame(false, a);
            fineErrata[14] = 0;
            byte[] flusso = SimulatorePedana.Frame(false, a).Concat(crcErrato).Concat(fineErrata).Concat(SimulatorePedana.Frame(false, b)).ToArray();

            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            List<TcpClient> aperte = new List<TcpClient>();
            new Thread(() =>
            {
                try { while (true) { TcpClient c = server.AcceptTcpClient(); aperte.Add(c); c.GetStream().Write(flusso, 0, flusso.Length); } }
                catch { }
            }) { IsBackground = true }.Start();
            Imposta(((IPEndPoint)server.LocalEndpoint).Port);
            ComunicaBT bt = ComunicaPedana.CreaConnessioneBT();
            try
            {
                bt.RicercaDispositivi(Istanze.NomePedanaBT);
                Assert.True(SpinWait.SpinUntil(() => bt.DispositivoTrovato, 5000));
                Assert.True(SpinWait.SpinUntil(() => bt.Connetti(), 5000));
                Assert.True(SpinWait.SpinUntil(() => bt.DispositivoConnesso, 5000));
                ComunicaPedana.AvviaLetturaGrezza();
                bt.LeggiStart(true, false);
                Assert.True(SpinWait.SpinUntil(() => ComunicaPedana.DatiLetti >= 2, 5000));

                List<Pesata> pesate = ComunicaPedana.GetListaPesate();
                Assert.Equal(2, pesate.Count);
                Assert.Equal(1, ComunicaPedana.DatiErrati);
                Assert.Equal(1, ComunicaPedana.DatiErratiCom);
                Assert.Equal(a.Sum(), Valori(pesate[0]).Sum(), 0.05);
                Assert.Equal(b.Sum(), Valori(pesate[1]).Sum(), 0.05);
            }
            finally
            {
                ComunicaPedana.FermaLetturaGrezza();
                bt.Dispose();
                server.Stop();
                foreach (TcpClient c in aperte) c.Close();
                Pulisci();
            }
        }
    }
}
