// Stand-in for the BLE glasses ("Posturoculos"): a TCP server that the ElaBleCommunication stand-in scans and
// connects to. It answers the command frames of ValbeFen (0x11 start / 0x12 stop streaming, 0x13 battery,
// 0x14 hardware check and LED, 0x15 magnetometer calibration, 0x16 set calibration, 0x20 firmware) and, while
// streaming, sends 25 data frames a second, each 0x11 + four readings (yaw, pitch, roll in hundredths of a
// degree, signed 16-bit, high byte first) computed from the angles it was given.
// Usage: OcchialiSimulator [--indirizzo 127.0.0.1:47300] [--yaw G] [--pitch G] [--roll G] [--batteria %]
//                          [--offset x,y,z]   (address default: environment variable VALBEFEN_OCCHIALE_TCP)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OcchialiSimulator
{
    public class SimulatoreOcchiale
    {
        public string Nome = "Posturoculos";
        public ulong IndirizzoBT = 0x00A0B1C2D3E4;
        public string Host = "127.0.0.1";
        public int Porta = 47300;           // 0: a free port, read back after Start
        public double Yaw, Pitch, Roll;     // degrees
        public byte Batteria = 80;          // %
        public short[] OffsetMagnetometro = { 120, 45, 300 };   // hard-iron offset of the simulated magnetometer
        public short[] CalibrazioneRicevuta;                     // last 0x16 received
        public bool InStreaming { get; private set; }

        private TcpListener listener;
        private volatile bool attivo;
        private readonly bool[] led = new bool[2];
        private readonly List<TcpClient> connessi = new List<TcpClient>();

        public string Mac
        {
            get { string h = IndirizzoBT.ToString("X12"); return string.Join(":", h.Substring(0, 2), h.Substring(2, 2), h.Substring(4, 2), h.Substring(6, 2), h.Substring(8, 2), h.Substring(10, 2)); }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Parse(Host), Porta);
            listener.Start();
            Porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            attivo = true;
            new Thread(Accetta) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            attivo = false;
            InStreaming = false;
            listener.Stop();
            lock (connessi) { foreach (var c in connessi) c.Close(); connessi.Clear(); }
        }

        private void Accetta()
        {
            try
            {
                while (attivo)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    new Thread(() => Sessione(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Sessione(TcpClient c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                var riga = new StringBuilder();
                int x;
                while ((x = s.ReadByte()) >= 0 && x != '\n') riga.Append((char)x);
                string r = riga.ToString();
                if (r == "SCAN")
                {
                    Scrivi(s, Encoding.ASCII.GetBytes(IndirizzoBT + ";" + Nome + "\n"), false);
                    c.Close();
                    return;
                }
                bool ok = r == "CONNECT " + Mac;
                Scrivi(s, Encoding.ASCII.GetBytes(ok ? "OK\n" : "KO\n"), false);
                if (!ok) { c.Close(); return; }
                lock (connessi) connessi.Add(c);
                InStreaming = false;
                new Thread(() => Streaming(s)) { IsBackground = true }.Start();

                int n;
                while ((n = s.ReadByte()) >= 0)
                {
                    byte[] cmd = new byte[n];
                    for (int letti = 0, k; letti < n; letti += k)
                        if ((k = s.Read(cmd, letti, n - letti)) <= 0) return;
                    Comando(s, cmd);
                }
            }
            catch (Exception) { }
            finally
            {
                lock (connessi) connessi.Remove(c);
                InStreaming = false;
                c.Close();
            }
        }

        private void Comando(NetworkStream s, byte[] cmd)
        {
            if (cmd.Length == 0) return;
            switch (cmd[0])
            {
                case 0x11: InStreaming = true; break;
                case 0x12: InStreaming = false; break;
                case 0x13:
                    int mV = 3300 + Batteria * 9;
                    Scrivi(s, new byte[] { 0x13, (byte)(mV >> 8), (byte)mV, Batteria, 0 }, true);
                    break;
                case 0x14:
                    if (cmd.Length >= 4)
                    {
                        led[cmd[1] == 2 ? 1 : 0] = cmd[2] == 1;
                        Scrivi(s, new byte[] { 0x14, 1, 1, (byte)(led[0] ? 1 : 0), (byte)(led[1] ? 1 : 0), cmd[1] }, true);
                    }
                    else
                        Scrivi(s, new byte[] { 0x14, 1, 1, (byte)(led[0] ? 1 : 0), (byte)(led[1] ? 1 : 0) }, true);
                    break;
                case 0x15:
                    short[] o = Calibra();
                    Scrivi(s, new byte[] { 0x15, (byte)(o[0] >> 8), (byte)o[0], (byte)(o[1] >> 8), (byte)o[1], (byte)(o[2] >> 8), (byte)o[2] }, true);
                    break;
                case 0x16:
                    if (cmd.Length >= 7)
                        CalibrazioneRicevuta = new short[] { (short)(cmd[1] << 8 | cmd[2]), (short)(cmd[3] << 8 | cmd[4]), (short)(cmd[5] << 8 | cmd[6]) };
                    break;
                case 0x20:
                    Scrivi(s, new byte[] { 0x20, 1, 0 }, true);
                    break;
            }
        }

        /// <summary>
        /// Sweeps the simulated magnetometer (earth field plus the hard-iron offset) over every orientation and
        /// takes the centre of each axis's range, as a user turning the glasses around would.
        /// </summary>
        private short[] Calibra()
        {
            double[] min = { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] max = { double.MinValue, double.MinValue, double.MinValue };
            for (int az = 0; az < 360; az += 10)
                for (int el = -90; el <= 90; el += 10)
                {
                    double a = az * Math.PI / 180, e = el * Math.PI / 180;
                    double[] b = { 400 * Math.Cos(e) * Math.Cos(a) + OffsetMagnetometro[0], 400 * Math.Cos(e) * Math.Sin(a) + OffsetMagnetometro[1], 400 * Math.Sin(e) + OffsetMagnetometro[2] };
                    for (int i = 0; i < 3; i++) { min[i] = Math.Min(min[i], b[i]); max[i] = Math.Max(max[i], b[i]); }
                }
            return new[] { (short)Math.Round((min[0] + max[0]) / 2), (short)Math.Round((min[1] + max[1]) / 2), (short)Math.Round((min[2] + max[2]) / 2) };
        }

        private void Streaming(NetworkStream s)
        {
            var t = Stopwatch.StartNew();
            long frame = 0;
            try
            {
                while (attivo && s.CanRead)
                {
                    frame++;
                    int attesa = (int)(frame * 40 - t.ElapsedMilliseconds);
                    if (attesa > 0) Thread.Sleep(attesa);
                    if (!InStreaming) continue;
                    byte[] f = new byte[25];
                    f[0] = 0x11;
                    for (int i = 0; i < 4; i++)
                    {
                        Valore(f, 1 + i * 6, Yaw);
                        Valore(f, 3 + i * 6, Pitch);
                        Valore(f, 5 + i * 6, Roll);
                    }
                    Scrivi(s, f, true);
                }
            }
            catch (Exception) { }
        }

        private static void Valore(byte[] f, int i, double gradi)
        {
            short v = (short)Math.Round(gradi * 100);
            f[i] = (byte)(v >> 8);
            f[i + 1] = (byte)v;
        }

        private static void Scrivi(NetworkStream s, byte[] b, bool pacchetto)
        {
            lock (s)
            {
                if (pacchetto) s.WriteByte((byte)b.Length);
                s.Write(b, 0, b.Length);
            }
        }

        public static void Main(string[] args)
        {
            var sim = new SimulatoreOcchiale();
            string ind = Environment.GetEnvironmentVariable("VALBEFEN_OCCHIALE_TCP");
            CultureInfo ci = CultureInfo.InvariantCulture;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--indirizzo": ind = v; break;
                    case "--yaw": sim.Yaw = double.Parse(v, ci); break;
                    case "--pitch": sim.Pitch = double.Parse(v, ci); break;
                    case "--roll": sim.Roll = double.Parse(v, ci); break;
                    case "--batteria": sim.Batteria = byte.Parse(v, ci); break;
                    case "--offset": sim.OffsetMagnetometro = Array.ConvertAll(v.Split(','), z => short.Parse(z, ci)); break;
                    default: Console.Error.WriteLine("opzione sconosciuta: " + args[i]); return;
                }
            }
            if (!string.IsNullOrEmpty(ind))
            {
                int k = ind.LastIndexOf(':');
                sim.Host = ind.Substring(0, k);
                sim.Porta = int.Parse(ind.Substring(k + 1));
            }
            sim.Start();
            Console.WriteLine("Occhiale '" + sim.Nome + "' " + sim.Mac + " su " + sim.Host + ":" + sim.Porta
                + "  yaw " + sim.Yaw.ToString(ci) + " pitch " + sim.Pitch.ToString(ci) + " roll " + sim.Roll.ToString(ci));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
