namespace ValbeFen
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Audio clips played by <see cref="Audio"/>. The clips are embedded WAV files (Properties/Audio/*.wav,
    /// manifest name ValbeFen.RisorseAudio.&lt;name&gt;.wav): "&lt;word&gt;_&lt;voice&gt;" for the spoken cues and
    /// "Test" for the sound cue; a language variant, when shipped, is "&lt;word&gt;_&lt;voice&gt;_&lt;lingua&gt;".
    /// The clips shipped are silent placeholders.
    /// </summary>
    public class RisorseAudio
    {
        private static CultureInfo resourceCulture;

        internal RisorseAudio()
        {
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>The clip with this name, or null when none is embedded.</summary>
        internal static Stream GetStream(string nome)
        {
            return typeof(RisorseAudio).Assembly.GetManifestResourceStream(
                ValbeFen.Properties.NomiRisorse.RisorseAudio + "." + nome + ".wav");
        }
    }
}
