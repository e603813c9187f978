// Stand-in for the outside library InTheHand.Net (32feet, v3 API), with only the members that
// ValbeFen.Pedana (RadioBT, ComunicaBT self-check/pairing) calls. A Bluetooth radio is a device: this machine has
// none, so PrimaryRadio is null, AllRadios is empty, discovery finds nothing, and connect/pair fail.
using System;
using System.Net.Sockets;

namespace InTheHand.Net
{
    /// <summary>48-bit Bluetooth device address.</summary>
    public sealed class BluetoothAddress
    {
        readonly long _indirizzo;
        public BluetoothAddress(long indirizzo) { _indirizzo = indirizzo & 0xFFFFFFFFFFFFL; }
        public override string ToString() { return _indirizzo.ToString("X12"); }
    }

    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }
        public BluetoothAddress Address { get; private set; }
        public Guid Service { get; private set; }
    }
}

namespace InTheHand.Net.Bluetooth
{
    /// <summary>Local radios: none on this machine.</summary>
    public class BluetoothRadio
    {
        public static BluetoothRadio PrimaryRadio
        {
            get
            {
                BluetoothRadio[] radios = AllRadios;
                return radios.Length > 0 ? radios[0] : null;
            }
        }
        public static BluetoothRadio[] AllRadios { get { return new BluetoothRadio[0]; } }
    }

    public static class BluetoothService
    {
        /// <summary>Serial Port Profile service class.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>Pairing goes through a local radio; without one it fails.</summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            if (device == null) throw new ArgumentNullException("device");
            return false;
        }
        public static bool RemoveDevice(BluetoothAddress device)
        {
            if (device == null) throw new ArgumentNullException("device");
            return false;
        }
    }
}

namespace InTheHand.Net.Sockets
{
    using System.Collections.Generic;
    using InTheHand.Net.Bluetooth;

    public class BluetoothDeviceInfo
    {
        readonly List<Guid> _servizi = new List<Guid>();
        internal BluetoothDeviceInfo(BluetoothAddress address, string name)
        {
            DeviceAddress = address;
            DeviceName = name;
        }
        public string DeviceName { get; private set; }
        public BluetoothAddress DeviceAddress { get; private set; }
        public bool Authenticated { get; private set; }
        public Guid[] InstalledServices { get { return _servizi.ToArray(); } }
        /// <summary>Nothing cached to re-read without a radio.</summary>
        public void Refresh() { }
        public void SetServiceState(Guid service, bool state)
        {
            _servizi.Remove(service);
            if (state) _servizi.Add(service);
        }
    }

    public class BluetoothClient : IDisposable
    {
        NetworkStream _stream;

        public BluetoothClient() { }

        /// <summary>Inquiry through the primary radio: with no radio nothing answers.</summary>
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices)
        {
            return new BluetoothDeviceInfo[0];
        }

        public bool Connected { get { return _stream != null; } }

        public void Connect(BluetoothAddress address, Guid service)
        {
            Connect(new BluetoothEndPoint(address, service));
        }

        public void Connect(BluetoothEndPoint remoteEP)
        {
            if (remoteEP == null) throw new ArgumentNullException("remoteEP");
            // No local radio to open the RFCOMM link with.
            throw new SocketException((int)SocketError.NetworkDown);
        }

        public NetworkStream GetStream()
        {
            if (_stream == null) throw new InvalidOperationException("Not connected.");
            return _stream;
        }

        public void Close() { Dispose(); }

        public void Dispose()
        {
            if (_stream != null) _stream.Dispose();
            _stream = null;
        }
    }
}
