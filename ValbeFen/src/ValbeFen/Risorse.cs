/*
 * Supplies the wizard images as static properties. Each one calls Vuota, so every read returns a
 * new empty 128×128 bitmap rather than a cached one.
 */
namespace ValbeFen.Properties
{
    using System.Drawing;

    /// <summary>
    /// Immagini delle procedure guidate. L'arte originale manca: ogni immagine è un segnaposto vuoto.
    /// </summary>
    internal static class Risorse
    {
        private static Bitmap Vuota()
        {
            // A new Bitmap holds GDI+ resources and is disposable. Each property read therefore
            // hands the caller a fresh image to own and dispose, and two reads of the same
            // property give two distinct objects.
            return new Bitmap(128, 128);
        }

        internal static Bitmap BT_Err { get { return Vuota(); } }
        internal static Bitmap BT_Off { get { return Vuota(); } }
        internal static Bitmap BT_On { get { return Vuota(); } }
        internal static Bitmap COM_err { get { return Vuota(); } }
        internal static Bitmap PEDANA_OK { get { return Vuota(); } }
        internal static Bitmap chiavi_big { get { return Vuota(); } }
        internal static Bitmap info_big { get { return Vuota(); } }
        internal static Bitmap lingua { get { return Vuota(); } }
        internal static Bitmap lizard { get { return Vuota(); } }
        internal static Bitmap lizard_genuine { get { return Vuota(); } }
        internal static Bitmap ok { get { return Vuota(); } }
        internal static Bitmap ok1 { get { return Vuota(); } }
        internal static Bitmap pairing { get { return Vuota(); } }
        internal static Bitmap pazienti { get { return Vuota(); } }
        internal static Bitmap serial_err { get { return Vuota(); } }
        internal static Bitmap serial_off { get { return Vuota(); } }
        internal static Bitmap serial_on { get { return Vuota(); } }
    }
}
