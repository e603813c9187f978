// Stand-in for the force platform (the device), written from the wire protocol in
// shared/notes/PLATFORM.md: on every TCP connection accepted on loopback it streams 15-byte frames
// at 64 Hz by the wall clock (START, S1 S2 S3 D1 D2 D3 as uint16 LE counts of 20/1024 kg, checksum
// (START + data) & 0xFF, END; v1 markers FF/FE, v0 02/03). For the first SecondiVuoto seconds of a
// connection the platform is empty (Vuoto kg on every channel, all > 0 so the tare succeeds); then
// Carichi are added, optionally swaying. Faults on demand through Guasto().
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PedanaSimulator
{
    public class SimulatorePedana
    {
        public const int Hz = 64;
        public const double KgPerConteggio = 20.0 / 1024.0;
        public const double SecondiStallo = 35;

        /// <summary>TCP port on 127.0.0.1; 0 picks a free one (read it back after Start).</summary>
        public int Porta = 47015;
        /// <summary>kg on S1 S2 S3 D1 D2 D3 while the platform is empty.</summary>
        public double[] Vuoto = { 1, 1, 1, 1, 1, 1 };
        /// <summary>kg added on S1 S2 S3 D1 D2 D3 once the empty time is over.</summary>
        public double[] Carichi = new double[6];
        public double SecondiVuoto = 5;
        /// <summary>Sway: fraction of the load moved left/right and front/back (0 = none), and its period.</summary>
        public double Oscillazione = 0;
        public double PeriodoOscillazione_s = 4;
        public bool V0 = false;

        TcpListener ascolto;
        volatile bool fermato;
        readonly List<TcpClient> connessioni = new List<TcpClient>();
        int guastoChecksum, guastoRumore;
        bool canaleZero;
        DateTime stalloFino = DateTime.MinValue;

        public void Start()
        {
            fermato = false;
            ascolto = new TcpListener(IPAddress.Loopback, Porta);
            ascolto.Start();
            Porta = ((IPEndPoint)ascolto.LocalEndpoint).Port;
            new Thread(Accetta) { IsBackground = true, Name = "PedanaSimulator" }.Start();
        }

        public void Stop()
        {
            fermato = true;
            ascolto.Stop();
            lock (connessioni)
            {
                foreach (TcpClient c in connessioni) c.Close();
                connessioni.Clear();
            }
        }

        /// <summary>
        /// "checksum": next frame with a wrong checksum; "rumore": 7 garbage bytes before the next
        /// frame; "versione": switch v0/v1 markers; "stallo": nothing sent for 35 s; "zero": S1
        /// stuck at 0 (again: released).
        /// </summary>
        public void Guasto(string nome)
        {
            lock (connessioni)
            {
                switch (nome)
                {
                    case "checksum": guastoChecksum++; break;
                    case "rumore": guastoRumore++; break;
                    case "versione": V0 = !V0; break;
                    case "stallo": stalloFino = DateTime.UtcNow.AddSeconds(SecondiStallo); break;
                    case "zero": canaleZero = !canaleZero; break;
                    default: throw new ArgumentException("Guasto sconosciuto: " + nome);
                }
            }
        }

        /// <summary>One frame: START, six counts (kg / KgPerConteggio, rounded, 0..65535) LE, checksum, END.</summary>
        public static byte[] Frame(bool v0, double[] kg)
        {
            byte[] f = new byte[15];
            f[0] = v0 ? (byte)0x02 : (byte)0xFF;
            int somma = f[0];
            for (int i = 0; i < 6; i++)
            {
                int c = (int)Math.Round(kg[i] / KgPerConteggio);
                c = Math.Max(0, Math.Min(65535, c));
                f[1 + 2 * i] = (byte)c;
                f[2 + 2 * i] = (byte)(c >> 8);
                somma += f[1 + 2 * i] + f[2 + 2 * i];
            }
            f[13] = (byte)somma;
            f[14] = v0 ? (byte)0x03 : (byte)0xFE;
            return f;
        }

        void Accetta()
        {
            while (!fermato)
            {
                TcpClient c;
                try { c = ascolto.AcceptTcpClient(); }
                catch { return; }
                c.NoDelay = true;
                lock (connessioni) connessioni.Add(c);
                new Thread(() => Trasmetti(c)) { IsBackground = true }.Start();
            }
        }

        /// <summary>kg on each channel at t seconds after the connection.</summary>
        double[] Pesi(double t)
        {
            double[] kg = (double[])Vuoto.Clone();
            if (t >= SecondiVuoto)
            {
                double a = 2 * Math.PI * (t - SecondiVuoto) / PeriodoOscillazione_s;
                double sd = Oscillazione * Math.Sin(a), av = Oscillazione * Math.Cos(a);
                // S1/D1 are the front sensors, S3/D3 the back ones.
                double[] fattore = { (1 + sd) * (1 + av), 1 + sd, (1 + sd) * (1 - av), (1 - sd) * (1 + av), 1 - sd, (1 - sd) * (1 - av) };
                for (int i = 0; i < 6; i++) kg[i] += Carichi[i] * fattore[i];
            }
            if (canaleZero) kg[0] = 0;
            return kg;
        }

        void Trasmetti(TcpClient c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                // Whatever the host sends is read and dropped.
                ThreadPool.QueueUserWorkItem(_ => { try { byte[] b = new byte[256]; while (s.Read(b, 0, b.Length) > 0) { } } catch { } });
                Stopwatch orologio = Stopwatch.StartNew();
                for (long n = 0; !fermato; n++)
                {
                    long attesa = n * 1000 / Hz - orologio.ElapsedMilliseconds;
                    if (attesa > 0) Thread.Sleep((int)attesa);
                    byte[] f;
                    lock (connessioni)
                    {
                        if (DateTime.UtcNow < stalloFino) continue;
                        f = Frame(V0, Pesi(orologio.Elapsed.TotalSeconds));
                        if (guastoChecksum > 0) { guastoChecksum--; f[13]++; }
                        if (guastoRumore > 0) { guastoRumore--; s.Write(new byte[] { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55 }, 0, 7); }
                    }
                    s.Write(f, 0, f.Length);
                }
            }
            catch (Exception) { }
            finally
            {
                lock (connessioni) connessioni.Remove(c);
                c.Close();
            }
        }
    }
}
