using ValbeFen.Entita;

namespace ValbeFen.Occhiali
{
    /// <summary>
    /// Decodifica dei frame dell'occhiale. Un frame dati e' 0x11 (come il comando di avvio streaming) seguito da
    /// quattro letture consecutive; ogni lettura e' yaw, pitch, roll in centesimi di grado, interi con segno a 16 bit,
    /// byte alto per primo (la stessa codifica della calibrazione 0x15/0x16).
    /// </summary>
    public static class OcchialeBleHelper
    {
        public const byte CodiceFrameDati = 0x11;
        public const int LunghezzaFrameDati = 1 + 4 * 6;

        private static readonly object oLock = new object();
        private static double ultimoYaw, ultimoPitch, ultimoRoll;
        private static double zeroYaw, zeroPitch, zeroRoll;

        public static double CalcolaValore(byte hi, byte lo)
        {
            return (short)((hi << 8) | lo);
        }

        /// <summary>
        /// a == null: il frame non e' una lettura; altrimenti le quattro letture nell'ordine di arrivo.
        /// </summary>
        public static void AnalizzaDati(byte[] frame, out PesataOcchiale a, out PesataOcchiale f, out PesataOcchiale d, out PesataOcchiale p)
        {
            a = f = d = p = null;
            if (frame == null || frame.Length < LunghezzaFrameDati || frame[0] != CodiceFrameDati)
                return;

            a = Lettura(frame, 1);
            f = Lettura(frame, 7);
            d = Lettura(frame, 13);
            p = Lettura(frame, 19);
        }

        private static PesataOcchiale Lettura(byte[] frame, int i)
        {
            lock (oLock)
            {
                ultimoYaw = CalcolaValore(frame[i], frame[i + 1]) / 100.0;
                ultimoPitch = CalcolaValore(frame[i + 2], frame[i + 3]) / 100.0;
                ultimoRoll = CalcolaValore(frame[i + 4], frame[i + 5]) / 100.0;
                return new PesataOcchiale
                {
                    Yaw = Angolo(ultimoYaw - zeroYaw),
                    Pitch = Angolo(ultimoPitch - zeroPitch),
                    Roll = Angolo(ultimoRoll - zeroRoll)
                };
            }
        }

        /// <summary>
        /// L'orientamento attuale (l'ultima lettura ricevuta) diventa lo zero delle letture seguenti.
        /// </summary>
        public static void InizializzaAngolo()
        {
            lock (oLock)
            {
                zeroYaw = ultimoYaw;
                zeroPitch = ultimoPitch;
                zeroRoll = ultimoRoll;
            }
        }

        private static double Angolo(double gradi)
        {
            while (gradi > 180) gradi -= 360;
            while (gradi <= -180) gradi += 360;
            return gradi;
        }
    }
}
