namespace ValbeFen
{
    using System;
    using System.IO;
    using System.Media;

    /// <summary>
    /// Voice and sound cues of the biofeedback exams. The clip is taken from <see cref="RisorseAudio"/>
    /// by word, voice (<see cref="voc"/>) and language (<see cref="lingua_set"/>, "" = Italian) and
    /// played without waiting; where no sound output is available nothing is heard and nothing is thrown.
    /// </summary>
    public static class Audio
    {
        /// <summary>Language of the spoken cues: "en","fr","de","es","pt","cn", or "" for Italian.</summary>
        public static string lingua_set = "";

        /// <summary>True: no cue is played (ini "AudioMute").</summary>
        public static bool mute;

        /// <summary>Voice of the spoken cues, "G" or "P" (ini "VoceGuida").</summary>
        public static string voc = "P";

        private static SoundPlayer player;

        /// <summary>Speaks a direction: "destra", "indietro", "sinistra" or "avanti".</summary>
        public static void SuonaVoce(string voce)
        {
            string nome = voce + "_" + voc;
            Suona(string.IsNullOrEmpty(lingua_set) ? nome : nome + "_" + lingua_set, nome);
        }

        /// <summary>Plays a sound cue, e.g. "Test".</summary>
        public static void SuonaSuono(string suono)
        {
            Suona(suono, suono);
        }

        // Plays the first clip found among the names given; a clip missing in the chosen language
        // falls back to the neutral one.
        private static void Suona(string nome, string nomeNeutro)
        {
            if (mute)
                return;
            try
            {
                Stream s = RisorseAudio.GetStream(nome) ?? RisorseAudio.GetStream(nomeNeutro);
                if (s == null)
                    return;
                if (player != null)
                    player.Stop();
                player = new SoundPlayer(s);
                player.Play();
            }
            catch (Exception)
            {
                // No sound device (or no sound support on this runtime): the cue is silent.
            }
        }
    }
}
