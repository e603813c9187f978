/*
 * Wraps an InTheHand.Net Bluetooth client and a chosen radio. The usual order is: construct,
 * discover devices, connect to a device and service to get a NetworkStream, read from that stream,
 * then Disconnect. Disconnect disposes and nulls both the stream and the client. Connect recreates
 * the client when it is null, so one instance can reconnect after a disconnect or a failed
 * attempt. Connection failures come back as a null stream rather than an exception.
 */
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;
using System.Net.Sockets;

namespace ValbeFen.Pedana
{
    public class RadioBT
    {
        private BluetoothClient bc;
        private BluetoothRadio br;
        private NetworkStream btStream;

        public RadioBT()
        {
            // Any exception is swallowed, so bc and br may stay null; IsRadioPresent then reports
            // false.
            try
            {
                bc = new BluetoothClient();
                br = BluetoothRadio.PrimaryRadio;
            }
            catch (Exception ex)
            {
            }
        }

        // Inserimento del primo parametro a seconda del dongle installato
        public RadioBT(int indexRadio)
        {
            bc = new BluetoothClient();
            BluetoothRadio[] radios = BluetoothRadio.AllRadios;

            // An out-of-range index falls back to the primary radio; for example, index 2 with two
            // radios gives PrimaryRadio.
            if (indexRadio >= 0 && indexRadio < radios.Length)
                br = radios[indexRadio];
            else
                br = BluetoothRadio.PrimaryRadio;
        }


        public BluetoothDeviceInfo[] DiscoverDevices(int MaxDevice)
        {
            // Needs bc to be set. Disconnect clears it, and only Connect creates it again.
            return bc.DiscoverDevices(MaxDevice);
        }


        public bool IsRadioPresent()
        {
            if (br == null)
                return false;
            return true;
        }

        public bool IsConnected()
        {
            if (br == null)
                return false;
            if (bc == null)
                return false;

            // Reports false whenever no radio was found, even if the client itself is connected.
            return bc.Connected;
        }

        public void Disconnect()
        {
            // The stream is closed before its client. Nulling each field makes a second call do
            // nothing.
            if (btStream != null)
            {
                btStream.Close();
                btStream.Dispose();
                btStream = null;
            }
            if (bc != null)
            {
                bc.Close();
                bc.Dispose();
                bc = null;
            }
        }


        public NetworkStream Connect(BluetoothDeviceInfo bdi)
        {
            if (bc == null)
                bc = new BluetoothClient();
            // Se il device bluetooth non ha servizi installati, termina senza connetterti e lanciare eccezioni
            if (bdi.InstalledServices == null || bdi.InstalledServices.Length == 0)
                return null;
            // The device's first installed service GUID is used as the connection target.
            return Connect(bdi, bdi.InstalledServices[0]);
        }

        public NetworkStream Connect(BluetoothDeviceInfo bdi, Guid service)
        {
            try
            {
                if (bc == null)
                    bc = new BluetoothClient();
                
                bc.Connect(bdi.DeviceAddress, service);
                btStream = bc.GetStream();
            }
            catch
            {
                // Any connect failure also drops the client, so the next Connect starts from a new
                // BluetoothClient.
                Disconnect();
                return null;
            }

            return btStream;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Needs a successful Connect first, since btStream is null before it and after
            // Disconnect. Returns the byte count the stream reports.
            return btStream.Read(buffer, offset, count);
        }
    }
}
