// Stand-in for the outside library Microsoft.WindowsMobile.SharedSource.Bluetooth, with only the
// members that ComunicaBT calls. The "paired device" is the force-platform stand-in
// (stubs/PedanaSimulator) reached over TCP: setting VALBEFEN_PEDANA_TCP = "[name@]host:port"
// (default "127.0.0.1:47015"; name default "Lizard", the program's default DispositivoBT). The device is listed only while something accepts
// at that address; BluetoothDevice.Connect returns the NetworkStream of a TCP connection to it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Microsoft.WindowsMobile.SharedSource.Bluetooth
{
    public static class StandardServices
    {
        /// <summary>Serial Port Profile service class.</summary>
        public static Guid SerialPortServiceGuid { get { return new Guid("00001101-0000-1000-8000-00805F9B34FB"); } }
    }

    public class BluetoothRadio
    {
        public const string Impostazione = "VALBEFEN_PEDANA_TCP";
        public const string NomePredefinito = "Lizard";
        public const int PortaPredefinita = 47015;
        const int AttesaProva_ms = 1000;

        /// <summary>
        /// The configured platform, when it accepts a TCP connection now (tested by a short
        /// connect that is closed at once).
        /// </summary>
        public IEnumerable<BluetoothDevice> PairedDevices
        {
            get
            {
                List<BluetoothDevice> lista = new List<BluetoothDevice>();
                BluetoothDevice dev = DaImpostazione(Environment.GetEnvironmentVariable(Impostazione));
                using (TcpClient prova = new TcpClient(AddressFamily.InterNetwork))
                {
                    try
                    {
                        if (prova.ConnectAsync(dev.Punto.Address, dev.Punto.Port).Wait(AttesaProva_ms))
                            lista.Add(dev);
                    }
                    catch (AggregateException) { }
                }
                return lista;
            }
        }

        /// <summary>"[name@]host:port"; empty parts take the defaults. The device name carries the
        /// trailing '\0' of the names the program compares with.</summary>
        static BluetoothDevice DaImpostazione(string valore)
        {
            string nome = NomePredefinito;
            string host = "127.0.0.1";
            int porta = PortaPredefinita;
            if (!string.IsNullOrEmpty(valore))
            {
                int at = valore.IndexOf('@');
                if (at >= 0)
                {
                    if (at > 0) nome = valore.Substring(0, at);
                    valore = valore.Substring(at + 1);
                }
                int dp = valore.LastIndexOf(':');
                if (dp >= 0)
                {
                    porta = int.Parse(valore.Substring(dp + 1));
                    valore = valore.Substring(0, dp);
                }
                if (valore.Length > 0) host = valore;
            }
            return new BluetoothDevice(nome + '\0', new IPEndPoint(IPAddress.Parse(host), porta));
        }
    }

    public class BluetoothDevice
    {
        internal readonly IPEndPoint Punto;

        internal BluetoothDevice(string name, IPEndPoint punto)
        {
            Name = name;
            Punto = punto;
        }

        public string Name { get; private set; }

        /// <summary>Six bytes, like a Bluetooth address: the IPv4 address then the port (big-endian).</summary>
        public byte[] Address
        {
            get
            {
                byte[] ip = Punto.Address.GetAddressBytes();
                return new byte[] { ip[0], ip[1], ip[2], ip[3], (byte)(Punto.Port >> 8), (byte)Punto.Port };
            }
        }

        /// <summary>Opens the service's stream; the platform offers only the serial port service.</summary>
        public NetworkStream Connect(Guid service)
        {
            if (service != StandardServices.SerialPortServiceGuid)
                throw new SocketException((int)SocketError.ConnectionRefused);
            TcpClient client = new TcpClient(AddressFamily.InterNetwork);
            try
            {
                client.Connect(Punto);
            }
            catch
            {
                client.Close();
                throw;
            }
            return client.GetStream();
        }
    }
}
