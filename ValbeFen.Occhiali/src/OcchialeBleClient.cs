/*
 * Wraps a BLE link to the glasses: scans advertisements, connects by address, sends short byte
 * commands and turns replies into state properties, a saved calibration file or weight-reading
 * events. StartupBLE must run first, since it wires the scanner and connector callbacks that fill
 * listaDevice and the reply handler. Each command is an opcode byte followed by 0x0A, sent as a
 * string and waited on synchronously. Replies are routed on their first byte: 21 carries
 * calibration offsets, 19 battery data, 20 a hardware check, and anything else goes to the weight
 * parser. On a successful connection the offsets saved by an earlier calibration are sent back to
 * the device.
 */
using ElaBleCommunication;
using ElaBleCommunication.Error;
using ElaBleCommunication.Model;
using ValbeFen.Entita;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace ValbeFen.Occhiali
{
    public class OcchialeBleClient
    {
        /// <summary>
        /// Keyed by the Bluetooth address in decimal text; the advertisement callback adds or
        /// replaces entries under lock_ble, so a device seen again keeps a single entry holding its
        /// latest advertisement.
        /// </summary>
        public Dictionary<string, ElaBleDevice> listaDevice = new Dictionary<string, ElaBleDevice>();

        /// <summary>
        /// Starts as not-connected and is overwritten with the connector's result code on every
        /// ConnettitiAsync call, success included.
        /// </summary>
        public uint OcchialeErrorHandler { get; private set; } = ErrorHandler.ERR_NOT_CONNECTED;
        public string LastValue { get; private set; } = string.Empty;

        /// <summary>
        /// Counts every reply callback, including empty or null ones, because it is incremented
        /// before the reply is validated.
        /// </summary>
        public uint nDati { get; private set; } = 0;

        public bool OcchialeTrovato { get; private set; }
        public bool OcchialeConnesso { get; private set; }
        public bool OcchialeError { get; private set; }

        public bool OcchialeRicercaInCorso { get; private set; }
        public bool OcchialeConnessioneInCorso { get; private set; }

        /// <summary>
        /// Indica se l'occhiale è stato calibrato, serve per indicare la posizione del sensore chip del magnetometro.
        /// </summary>
        public bool IsMagnetometroCalibrato { get; private set; } = false;

        /// <summary>
        /// Indica se il client è in streaming dati.
        /// </summary>
        public bool IsInStreaming { get; private set; } = false;


        /// <summary>
        /// 0 = default.
        /// 1 = se è in procedimento di calibrazione.
        /// 2 = se ha ricevuto la risposta.
        /// 3 = se ha inviato la calibrazione.
        /// </summary>
        public int StatoCalibrazioneForm { get; private set; } = 0;

        public byte Batteria { get; private set; } = 0;

        public string OcchialeDeviceID { get; private set; }       

        public OcchialeBleClient()
        {
        }

        private ElaBLEAdvertisementWatcher scanner = new ElaBLEAdvertisementWatcher();
        private ElaBLEConnector bleconnection = new ElaBLEConnector();

        private object lock_ble = new object();


        /// <summary>
        /// Calling this more than once subscribes the handlers again, so each advertisement and
        /// reply would then be handled several times.
        /// </summary>
        public void StartupBLE()
        {
            scanner.evAdvertisementReceived += Scanner_evAdvertisementReceived;
            bleconnection.evResponseReceived += Bleconnection_evResponseReceived;
        }

        private void Scanner_evAdvertisementReceived(ElaBleDevice device)
        {
            lock (lock_ble)
            {
                if (listaDevice.ContainsKey(device.BluetoothAddress.ToString()))
                {
                    listaDevice[device.BluetoothAddress.ToString()] = device;
                }
                else
                {
                    listaDevice.Add(device.BluetoothAddress.ToString(), device);
                }                

                // Every advertisement with the expected local name overwrites OcchialeDeviceID, so
                // if several such devices are nearby the last one heard wins.
                if (device.LocalName == OcchialeHardwareName)
                {
                    OcchialeDeviceID = ConvertDeviceID(device.BluetoothAddress);
                    OcchialeTrovato = true;
                }
            }            
        }        

        /// <summary>
        /// Formats the 48-bit address as colon-separated hex pairs, e.g. 0xA1B2C3D4E5F6 gives
        /// "A1B2C3D4E5F6" and then "A1:B2:C3:D4:E5:F6"; X12 pads shorter values with leading zeros.
        /// </summary>
        private static string ConvertDeviceID(ulong number) 
        {            
            string idDispositivo = "err";

            string hex = string.Format("{0:X12}", number);

            // A value above 48 bits yields more than 12 hex digits and falls through to "err".
            if(hex.Length == 12)
            {
                idDispositivo = hex[0].ToString() + hex[1].ToString() + ":" + hex[2].ToString() + hex[3].ToString() + ":" + hex[4].ToString() + hex[5].ToString() + ":" + hex[6].ToString() + hex[7].ToString() + ":" + hex[8].ToString() + hex[9].ToString() + ":" + hex[10].ToString() + hex[11].ToString();
            }            

            return idDispositivo;
        }

        private void Bleconnection_evResponseReceived(byte[] response)
        {
            nDati++;

            if (response == null || response.Length == 0)
            {
                return;
            }

            // 21 is 0x15, the StartCalibration opcode: bytes 1–6 hold three offsets, each rebuilt
            // from a byte pair, which are written to disk and move StatoCalibrazioneForm to 2.
            if (response[0] == 21)
            {
                if (response.Length >= 7)
                {
                    SalvaDatiCalibrazioneMEM(OcchialeBleHelper.CalcolaValore(response[1], response[2]),OcchialeBleHelper.CalcolaValore(response[3], response[4]), OcchialeBleHelper.CalcolaValore(response[5], response[6]));
                    this.StatoCalibrazioneForm = 2;
                }
            }
            else if (response[0] == 19)
            {
                if (response.Length >= 5)
                {
                    LastValue = "BATTERY STATUS -> [" + response[0].ToString() + "] [" + response[1].ToString() + "] [" + response[2].ToString() + "] [" + response[3].ToString() + "] [" + response[4].ToString() + "]";
                    // Only the fourth byte is kept as the battery level; the whole frame is also
                    // kept in LastValue as text.
                    Batteria = response[3];
                }
            }
            else if (response[0] == 20)
            {
                // Hardware-check frames of any length other than 5 or 6 are ignored and leave
                // LastValue unchanged.
                if (response.Length == 5)
                {
                    LastValue = "CHECK HARDWARE -> [" + response[0].ToString() + "] [" + response[1].ToString() + "] [" + response[2].ToString() + "] [" + response[3].ToString() + "] [" + response[4].ToString() + "]";
                }
                else if (response.Length == 6)
                {
                    LastValue = "CHECK HARDWARE -> [" + response[0].ToString() + "] [" + response[1].ToString() + "] [" + response[2].ToString() + "] [" + response[3].ToString() + "] [" + response[4].ToString() + "] [" + response[5].ToString() + "]";
                }
            }
            else
            {
                PesataOcchiale lettura1, lettura2, lettura3, lettura4;
                OcchialeBleHelper.AnalizzaDati(response, out lettura1, out lettura2, out lettura3, out lettura4);

                // A null lettura1 means the frame was not a weight reading, so no event is raised.
                if (lettura1 != null)
                {
                    OnPesataLetta(new PesataOcchialeGruppoLettaEventArgs(lettura1, lettura2, lettura3, lettura4));
                }
            }          
        }

        private void SalvaDatiCalibrazioneMEM(double offset_x, double offset_y, double offset_z)
        {
            try
            {
                // The file holds one line "x;y;z" written with the current culture's number
                // format, which LeggiDatiCalibrazioneMEM parses with the same culture.
                string pathFile = Path.Combine(Data.Istanze.PathDati, "Calibrazione.ini");

                // FileMode.Create replaces any earlier calibration, so only the latest offsets are
                // kept.
                using (Stream sr = File.Open(pathFile, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(sr))
                    {
                        sw.Write(offset_x.ToString() + ";" + offset_y.ToString() + ";" + offset_z.ToString());
                        sw.Close();
                        sr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.writeLog("Occhiali:SalvaCalibarzione " + ex.Message);
            }
        }

        /// <summary>
        /// Restores a stored calibration to the device after connecting; a missing file or a line
        /// without exactly three parts leaves the calibration flags unchanged, and a parse or send
        /// failure is only logged.
        /// </summary>
        private void LeggiDatiCalibrazioneMEM()
        {
            try
            {
                string pathFile = Path.Combine(Data.Istanze.PathDati, "Calibrazione.ini");

                if (File.Exists(pathFile))
                {
                    StreamReader reader = new StreamReader(pathFile);
                    string line = reader.ReadLine();
                    reader.Close();

                    if (!string.IsNullOrEmpty(line) && line.Contains(";"))
                    {
                        string[] tokens = line.Split(';');

                        if (tokens.Length == 3)
                        {
                            double x = double.Parse(tokens[0]);
                            double y = double.Parse(tokens[1]);
                            double z = double.Parse(tokens[2]);

                            // The offsets are sent before the flags are set, so a send that throws
                            // leaves IsMagnetometroCalibrato false.
                            SendCalibration(x, y, z);

                            this.IsMagnetometroCalibrato = true;
                            this.StatoCalibrazioneForm = 3;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.writeLog("Occhiali:LeggiCalibarzione " + ex.Message);
            }
        }       

        public Task<uint> SendCommandAsync(string cmd)
        {
            return bleconnection.sendCommandAsync(cmd, "", "");
        }

        public void SendCommand(string cmd)
        {
            // Blocks the caller until the connector finishes; the returned result code is
            // discarded, and a failure surfaces as an AggregateException from Wait.
            Task.Run(async () => await bleconnection.sendCommandAsync(cmd, "", "")).Wait();
        }

        public void SendCommandStart()
        {
            byte[] cmd = { 0x11, 0x0A };
            // These opcodes are all below 0x80, so ASCII encoding keeps every byte as-is.
            SendCommand(Encoding.ASCII.GetString(cmd));
            // Set once the command has been sent, whether or not the device reports back.
            IsInStreaming = true;
        }

        public void SendCommandStop()
        {
            byte[] cmd = { 0x12, 0x0A };
            SendCommand(Encoding.ASCII.GetString(cmd));
            IsInStreaming = false;
        }

        public void GetBatteryStatus()
        {
            byte[] cmd = { 0x13, 0x0A };
            SendCommand(Encoding.ASCII.GetString(cmd));
        }

        public void SendCheckHardware()
        {
            byte[] cmd = { 0x14, 0x0A };
            SendCommand(Encoding.ASCII.GetString(cmd));
        }

        /// <summary>
        /// Non usare, aggiorna il firmware!
        /// </summary>
        public void SendAggiornaFirmware()
        {
            byte[] cmd = { 0x20, 0x0A };
            SendCommand(Encoding.ASCII.GetString(cmd));
        }

        public void CambiaStatoLed(int led, bool isOn)
        {
            byte isTurnOn = 0x00;

            if(isOn)
            {
                isTurnOn = 0x01;
            }

            byte numLedLeft = 0x01;

            if(led == 2)
            {
                numLedLeft = 0x02;
            }

            byte[] cmd = { 0x14, numLedLeft, isTurnOn, 0x0A };
            SendCommand(Encoding.ASCII.GetString(cmd));
        }

        public void StartCalibration()
        {
            // Set before sending, so the form sees state 1 until the device's 0x15 reply arrives
            // and the reply handler moves it to 2.
            StatoCalibrazioneForm = 1;

            byte[] cmd = { 0x15, 0x0A };
            SendCommand(Encoding.ASCII.GetString(cmd));
        }

        public void SendCalibration(double x, double y, double z)
        {
            // The cast truncates toward zero, e.g. 300.7 becomes 300 (0x012C).
            byte[] readValueBytes_X = ConvertiIntTOByte((short)x);
            byte[] readValueBytes_Y = ConvertiIntTOByte((short)y);
            byte[] readValueBytes_Z = ConvertiIntTOByte((short)z);

            // On a little-endian machine GetBytes gives the low byte first, so indices [1] then
            // [0] send each value high byte first: 300 goes out as 0x01, 0x2C.
            byte[] cmd = { 0x16, readValueBytes_X[1], readValueBytes_X[0], readValueBytes_Y[1], readValueBytes_Y[0], readValueBytes_Z[1], readValueBytes_Z[0], 0x0A };

            // ISO-8859-1 maps each byte 0–255 to one character, so offset bytes of 0x80 and above
            // are kept; ASCII would turn them into '?'.
            SendCommand(Encoding.GetEncoding("iso-8859-1").GetString(cmd));
        }


        /// <summary>
        /// An empty or null address returns at once, leaving every flag and OcchialeErrorHandler
        /// untouched.
        /// </summary>
        public async Task ConnettitiAsync(string DeviceID)
        {
            if (string.IsNullOrEmpty(DeviceID))
                return;

            OcchialeConnessioneInCorso = true;
            uint err = await bleconnection.connectDeviceAsync(DeviceID);
            
            // A result of zero means success; only then is the stored calibration resent, before
            // OcchialeErrorHandler is updated.
            if (err == 0u)
            {
                OcchialeConnesso = true;
                OcchialeError = false;
                OcchialeConnessioneInCorso = false;
                LeggiDatiCalibrazioneMEM();
            }
            else
            {
                OcchialeConnesso = false;
                OcchialeError = true;
                OcchialeConnessioneInCorso = false;
            }

            OcchialeErrorHandler = err;
        }

        public void DisconnettiHardware()
        {
            try
            {
                // The connection and streaming flags are cleared right after the call is started,
                // without waiting for the disconnect to finish.
                bleconnection.disconnectDeviceAsync();
                OcchialeConnesso = false;
                IsInStreaming = false;
            }
            catch (Exception ex)
            {
                Log.writeLog("Occhiali:Disconnect " + ex.Message);
            }
        }

        public void StartBluetoothScanner()
        {
            scanner.startBluetoothScanner();
            // Resetting the found flag means a new scan has to hear the glasses again before
            // OcchialeTrovato is true; listaDevice and OcchialeDeviceID keep their earlier values.
            OcchialeTrovato = false;
            OcchialeRicercaInCorso = true;
        }

        public void StopBluetoothScanner()
        {
            scanner.stopBluetoothScanner();
            OcchialeRicercaInCorso = false;
        }

        private byte[] ConvertiIntTOByte(short valore)
        {
            return BitConverter.GetBytes(valore);
        }

        public static string OcchialeHardwareName = "Posturoculos";

        //Events
        public event PesataOcchialeGruppoLettaHandler PesataLetta;

        /// <summary>
        /// Raises the event with a null sender, so handlers must take the readings from the event
        /// args alone.
        /// </summary>
        public virtual void OnPesataLetta(PesataOcchialeGruppoLettaEventArgs ea)
        {
            if (PesataLetta != null)
                PesataLetta(null, ea);
        }
    }
}
