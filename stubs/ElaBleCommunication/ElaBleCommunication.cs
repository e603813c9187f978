// Stand-in for the outside library ElaBleCommunication (BLE scan/connect/commands over the OS Bluetooth API).
// Only the members ValbeFen calls. "Bluetooth" here is TCP to the glasses stand-in (OcchialiSimulator) at the
// address of the environment variable VALBEFEN_OCCHIALE_TCP ("host:port", default 127.0.0.1:47300).
// Wire: a first text line "SCAN" (answer "<address>;<name>") or "CONNECT <mac>" (answer "OK"/"KO"); after OK,
// packets both ways are one length byte followed by the bytes. Failures come back as error codes, not exceptions.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ElaBleCommunication.Error;
using ElaBleCommunication.Model;

namespace ElaBleCommunication
{
    internal static class Indirizzo
    {
        public const string Variabile = "VALBEFEN_OCCHIALE_TCP";

        public static TcpClient Connetti()
        {
            string v = Environment.GetEnvironmentVariable(Variabile);
            if (string.IsNullOrEmpty(v)) v = "127.0.0.1:47300";
            int i = v.LastIndexOf(':');
            var c = new TcpClient();
            c.Connect(v.Substring(0, i), int.Parse(v.Substring(i + 1)));
            return c;
        }

        public static string Domanda(TcpClient c, string riga)
        {
            var s = c.GetStream();
            byte[] b = Encoding.ASCII.GetBytes(riga + "\n");
            s.Write(b, 0, b.Length);
            var r = new StringBuilder();
            int x;
            while ((x = s.ReadByte()) >= 0 && x != '\n') r.Append((char)x);
            return r.ToString();
        }
    }

    public class ElaBLEAdvertisementWatcher
    {
        public event Action<ElaBleDevice> evAdvertisementReceived;
        private volatile bool attivo;

        public uint startBluetoothScanner()
        {
            if (attivo) return 0;
            attivo = true;
            new Thread(Scansione) { IsBackground = true }.Start();
            return 0;
        }

        public uint stopBluetoothScanner()
        {
            attivo = false;
            return 0;
        }

        // Like a radio scanner: every half second it asks the address for an advertisement while the scan runs.
        private void Scansione()
        {
            while (attivo)
            {
                Thread.Sleep(500);
                try
                {
                    using (TcpClient c = Indirizzo.Connetti())
                    {
                        string[] t = Indirizzo.Domanda(c, "SCAN").Split(new[] { ';' }, 2);
                        if (attivo && t.Length == 2)
                            evAdvertisementReceived?.Invoke(new ElaBleDevice { BluetoothAddress = ulong.Parse(t[0]), LocalName = t[1] });
                    }
                }
                catch (Exception)
                {
                    // nothing advertises at the address: nothing is found
                }
            }
        }
    }

    public class ElaBLEConnector
    {
        public event Action<byte[]> evResponseReceived;
        private TcpClient client;
        private readonly object oLock = new object();

        public Task<uint> connectDeviceAsync(string mac)
        {
            return Task.Run(() =>
            {
                disconnectDeviceAsync();
                try
                {
                    TcpClient c = Indirizzo.Connetti();
                    if (Indirizzo.Domanda(c, "CONNECT " + mac) != "OK")
                    {
                        c.Close();
                        return ErrorHandler.ERR_NOT_CONNECTED;
                    }
                    lock (oLock) client = c;
                    new Thread(() => Ricezione(c)) { IsBackground = true }.Start();
                    return 0u;
                }
                catch (Exception)
                {
                    return ErrorHandler.ERR_NOT_CONNECTED;
                }
            });
        }

        public uint disconnectDeviceAsync()
        {
            lock (oLock)
            {
                if (client == null) return ErrorHandler.ERR_NOT_CONNECTED;
                client.Close();
                client = null;
                return 0;
            }
        }

        public Task<uint> sendCommandAsync(string cmd, string password, string args)
        {
            return Task.Run(() =>
            {
                byte[] b = new byte[cmd.Length + 1];
                b[0] = (byte)cmd.Length;
                for (int i = 0; i < cmd.Length; i++) b[i + 1] = (byte)cmd[i];
                lock (oLock)
                {
                    if (client == null) return ErrorHandler.ERR_NOT_CONNECTED;
                    try
                    {
                        client.GetStream().Write(b, 0, b.Length);
                        return 0u;
                    }
                    catch (Exception)
                    {
                        return ErrorHandler.ERR_NOT_CONNECTED;
                    }
                }
            });
        }

        private void Ricezione(TcpClient c)
        {
            try
            {
                Stream s = c.GetStream();
                int n;
                while ((n = s.ReadByte()) >= 0)
                {
                    byte[] r = new byte[n];
                    for (int letti = 0, k; letti < n; letti += k)
                        if ((k = s.Read(r, letti, n - letti)) <= 0) return;
                    evResponseReceived?.Invoke(r);
                }
            }
            catch (Exception)
            {
                // link closed
            }
            finally
            {
                lock (oLock) if (client == c) client = null;
            }
        }
    }
}

namespace ElaBleCommunication.Model
{
    public class ElaBleDevice
    {
        public ulong BluetoothAddress { get; set; }
        public string LocalName { get; set; }
    }
}

namespace ElaBleCommunication.Error
{
    public class ErrorHandler
    {
        public static uint ERR_NOT_CONNECTED = 0x0A;
    }
}
