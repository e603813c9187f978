namespace ValbeFen.Properties
{
    /// <summary>
    /// Manifest names of the resources embedded in ValbeFen.Core (see the LogicalName entries in
    /// ValbeFen.Core.csproj); the resource accessors take them from here.
    /// </summary>
    internal static class NomiRisorse
    {
        internal const string Lingue = "ValbeFen.Lingue";
        internal const string Errori = "ValbeFen.Errori";
        /// <summary>Prefix of the audio clips: ValbeFen.RisorseAudio.&lt;name&gt;.wav</summary>
        internal const string RisorseAudio = "ValbeFen.RisorseAudio";
    }
}
