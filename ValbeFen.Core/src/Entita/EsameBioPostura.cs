/*
 * Turns a stream of weight readings into a score for biofeedback balance tests.
 * EsameBio.GestisciPesata is called once per reading: it scales the centre of pressure, maps it to
 * a pixel on a mask image owned by the subclass, and stores that pixel's colour in CommandColor.
 * The subclass's AnalizzaPesata then matches the colour against a fixed palette to add points or
 * penalties and may speak a direction cue. Once the readings end, CalcolaPunteggioFinale turns the
 * raw total into a percentage. Each subclass caches its mask in a static field, loaded lazily from
 * disk and released by DisposeStatic. Factory methods build the subclass from an enum value or a
 * code string; Procedura is a separate plain record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ValbeFen.Data;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    /// <summary>
    /// Estensione di una Bio
    /// 
    /// LizardVersion 4.3
    /// </summary>
    [DataContract]
    public class EsameBioPostura : EsameBio
    {
        /// <summary>
        /// Passing Postura to the base stores it in _TipoBio, and LeggiMask uses that value to
        /// choose the mask file this class loads.
        /// </summary>
        public EsameBioPostura()
            : base(EsameBioEnum.Postura)
        {
            // Releases any mask already cached for the class, so the next EsameMask read loads it
            // from disk again; the cache is static, so every instance of this class shares that
            // mask.
            this.ResetEsameBersagli();
        }

        #region Membri statici

        /// <summary>
        /// The palette has four groups. AnalizzaPesata compares CommandColor against each colour
        /// for an exact ARGB match. Within each group, Sx, Up, Dx and Dn select direction codes 1
        /// to 4. These background colours cost 5 points each.
        /// </summary>
        private static Color SfondoSx = Color.FromArgb(214,214,214);
        private static Color SfondoUp = Color.FromArgb(178,178,178);
        private static Color SfondoDx = Color.FromArgb(140,140,140);
        private static Color SfondoDn = Color.FromArgb(102,102,102);

        /// <summary>
        /// Second band: a reading on one of these colours costs 3 points and adds 3 to the
        /// off-track count.
        /// </summary>
        private static Color C1Sx = Color.FromArgb(255,173,255);
        private static Color C1Up = Color.FromArgb(255,101,255);
        private static Color C1Dx = Color.FromArgb(255,25,255);
        private static Color C1Dn = Color.FromArgb(204,0,204);

        /// <summary>
        /// Third band, closest to the path: costs 1 point and adds 1 to the off-track count.
        /// </summary>
        private static Color C2Sx = Color.FromArgb(0,173,255);
        private static Color C2Up = Color.FromArgb(0,101,255);
        private static Color C2Dx = Color.FromArgb(0,25,255);
        private static Color C2Dn = Color.FromArgb(0,0,204);

        /// <summary>
        /// The only colour that adds to the score: +9 and one more centred target, with no voice
        /// cue.
        /// </summary>
        private static Color CTarget = Color.FromArgb(0,255,0);

        /// <summary>
        /// Shared by all instances of this class. EsameMask fills it and DisposeStatic empties it.
        /// </summary>
        private static Bitmap EsameMaskStatic = null;

        #endregion

       /// <summary>
       /// Lazy load. A failed load also caches the blank bitmap that LeggiMask returns, so the file
       /// is not read again until DisposeStatic clears the field.
       /// </summary>
       protected override Bitmap EsameMask { get { if (EsameMaskStatic != null) return EsameMaskStatic; EsameMaskStatic = LeggiMask(); return EsameMaskStatic; } }

        /// <summary>
        /// Releases the cached mask. Any exception from Dispose is swallowed, and the field is
        /// nulled either way, so the next EsameMask access always reloads. Called by
        /// ResetEsameBersagli and by EsameBio.DisposeStaticBio.
        /// </summary>
        public static void DisposeStatic()
        {
            if (EsameMaskStatic != null)
            {
                try
                {
                    EsameMaskStatic.Dispose();
                }
                catch
                {
                }
                EsameMaskStatic = null;
            }
        }

        /// <summary>
        /// Runs after GestisciPesata has set CommandColor for this reading. The first colour that
        /// matches wins. Any colour outside the palette, such as an edge pixel between bands,
        /// changes no counter and plays no cue. Example: three readings on SfondoSx, C2Up and
        /// CTarget give a raw score of -5 - 1 + 9 = 3, with 6 added to the off-track count and 1
        /// target centred.
        /// </summary>
        protected override void AnalizzaPesata(Pesata p, PointF Baricentro)
        {
            // Matches the Color.White that GestisciPesata assigns when the scaled point falls
            // outside the mask bounds, so those readings are skipped entirely.
            if (CommandColor == Color.White) //Oltre i limiti della maschera
                return;

            // Direction code for the voice cue. 0 means no cue: the point is on target or its
            // colour is not in the palette.
            int Suono = 0; //sinistra = 1, su = 2, destra = 3, giù = 4
            if (CommandColor.Equals(SfondoSx))
            {
                Suono = 1; //sinistra
                // Worst band: the off-track count and the penalty both grow by 5 for every reading
                // spent here.
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(SfondoUp))
            {
                Suono = 2; //up
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(SfondoDx))
            {
                Suono = 3; //dx
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(SfondoDn))
            {
                Suono = 4; //down
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(C1Sx))
            {
                Suono = 1; //sinistra
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C1Up))
            {
                Suono = 2; //up
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C1Dx))
            {
                Suono = 3; //dx
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C1Dn))
            {
                Suono = 4; //down
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C2Sx))
            {
                Suono = 1; //sinistra
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(C2Up))
            {
                Suono = 2; //up
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(C2Dx))
            {
                Suono = 3; //dx
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(C2Dn))
            {
                Suono = 4; //down
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(CTarget))
            {
                // Hitting the target keeps Suono at 0, so the cue block below is skipped.
                Suono = 0; //centrato
                _NumeroBersagliCentrati++;
                _PunteggioEsame += 9;
            }

            // A cue starts only when no earlier cue is still counting down. Each word names the
            // direction opposite to the zone's side: code 1 (Sx) plays "destra", 2 (Up) plays
            // "indietro", 3 (Dx) plays "sinistra", and 4 (Dn) plays "avanti".
            if (Suono != 0 && IsAudioPlaying == false)
            {

                if (Suono == 1)
                    SuonaVoce("destra");
                else if (Suono == 2)
                    SuonaVoce("indietro");
                else if (Suono == 3)
                    SuonaVoce("sinistra");
                else if (Suono == 4)
                    SuonaVoce("avanti");
            }
        }

        /// <summary>
        /// Replaces the raw running total with a percentage of the best possible score, which is 9
        /// for each entry in ListaPesate. It overwrites _PunteggioEsame, so it must run exactly
        /// once, after the last GestisciPesata call. Example: 100 readings and a raw score of 450
        /// give 450*100/900 = 50. A raw score of -200 gives -22 under integer division, which is
        /// clamped to 0.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int Num = this.ListaPesate.Count;
            // With no readings the maximum would be 0, so the method returns 0 here to avoid
            // dividing by zero.
            if (Num == 0)
            {
                _PunteggioEsame = 0;
                return;
            }

            int MaxVal = 9 * Num;

            _PunteggioEsame = (_PunteggioEsame * 100) / MaxVal;
            if (_PunteggioEsame < 0)
                _PunteggioEsame = 0;
        }

        /// <summary>
        /// Target reset for this test only releases the cached mask. ResetEsame clears the
        /// counters.
        /// </summary>
        protected override void ResetEsameBersagli()
        {
            DisposeStatic();
        }
    }

    /// <summary>
    /// Estensione di una Bio
    /// 
    /// LizardVersion 4.3
    /// </summary>
    [DataContract]
    public class EsameBioOvali : EsameBio
    {
        /// <summary>
        /// Same palette, weights and cues as EsameBioPostura. Only the type passed to the base
        /// differs, and that type selects a different mask file in LeggiMask.
        /// </summary>
        public EsameBioOvali()
            : base(EsameBioEnum.Ovali)
        {
            // Releases this class's cached mask, which every EsameBioOvali instance shares.
            this.ResetEsameBersagli();
        }

        #region Membri statici

        /// <summary>
        /// Palette groups as in EsameBioPostura: background costs 5, C1 costs 3, C2 costs 1, and
        /// CTarget adds 9.
        /// </summary>
        private static Color SfondoSx = Color.FromArgb(214,214,214);
        private static Color SfondoUp = Color.FromArgb(178,178,178);
        private static Color SfondoDx = Color.FromArgb(140,140,140);
        private static Color SfondoDn = Color.FromArgb(102,102,102);

        private static Color C1Sx = Color.FromArgb(255,173,255);
        private static Color C1Up = Color.FromArgb(255,101,255);
        private static Color C1Dx = Color.FromArgb(255,25,255);
        private static Color C1Dn = Color.FromArgb(204,0,204);

        private static Color C2Sx = Color.FromArgb(0,173,255);
        private static Color C2Up = Color.FromArgb(0,101,255);
        private static Color C2Dx = Color.FromArgb(0,25,255);
        private static Color C2Dn = Color.FromArgb(0,0,204);

        private static Color CTarget = Color.FromArgb(0,255,0);

        /// <summary>
        /// Separate from EsameBioPostura's cache, so each test type keeps its own mask image.
        /// </summary>
        private static Bitmap EsameMaskStatic = null;

        #endregion

        /// <summary>
        /// Lazy load. A failed load caches LeggiMask's blank bitmap until DisposeStatic runs.
        /// </summary>
        protected override Bitmap EsameMask { get { if (EsameMaskStatic != null) return EsameMaskStatic; EsameMaskStatic = LeggiMask(); return EsameMaskStatic; } }

        /// <summary>
        /// Swallows any exception from Dispose and always nulls the field, so the next access
        /// reloads.
        /// </summary>
        public static void DisposeStatic()
        {
            if (EsameMaskStatic != null)
            {
                try
                {
                    EsameMaskStatic.Dispose();
                }
                catch
                {
                }
                EsameMaskStatic = null;
            }
        }

        /// <summary>
        /// Scores one reading from CommandColor in the same way as EsameBioPostura.AnalizzaPesata.
        /// Unmatched colours have no effect.
        /// </summary>
        protected override void AnalizzaPesata(Pesata p, PointF Baricentro)
        {
            // Skips readings that GestisciPesata marked as outside the mask.
            if (CommandColor == Color.White) //Oltre i limiti della maschera
                return;

            int Suono = 0; //sinistra = 1, su = 2, destra = 3, giù = 4
            if (CommandColor.Equals(SfondoSx))
            {
                Suono = 1; //sinistra
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(SfondoUp))
            {
                Suono = 2; //up
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(SfondoDx))
            {
                Suono = 3; //dx
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(SfondoDn))
            {
                Suono = 4; //down
                _NumeroFuoriTraccia += 5;
                _PunteggioEsame -= 5;
            }
            else if (CommandColor.Equals(C1Sx))
            {
                Suono = 1; //sinistra
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C1Up))
            {
                Suono = 2; //up
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C1Dx))
            {
                Suono = 3; //dx
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C1Dn))
            {
                Suono = 4; //down
                _NumeroFuoriTraccia += 3;
                _PunteggioEsame -= 3;
            }
            else if (CommandColor.Equals(C2Sx))
            {
                Suono = 1; //sinistra
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(C2Up))
            {
                Suono = 2; //up
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(C2Dx))
            {
                Suono = 3; //dx
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(C2Dn))
            {
                Suono = 4; //down
                _NumeroFuoriTraccia++;
                _PunteggioEsame--;
            }
            else if (CommandColor.Equals(CTarget))
            {
                Suono = 0; //centrato
                _NumeroBersagliCentrati++;
                _PunteggioEsame += 9;
            }

            // The voice cue names the direction opposite to the zone's side, and starts only when
            // no earlier cue is still counting down.
            if (Suono != 0 && IsAudioPlaying == false)
            {

                if (Suono == 1)
                    SuonaVoce("destra");
                else if (Suono == 2)
                    SuonaVoce("indietro");
                else if (Suono == 3)
                    SuonaVoce("sinistra");
                else if (Suono == 4)
                    SuonaVoce("avanti");
            }
        }

        /// <summary>
        /// Converts the raw total to a percentage of 9 points per entry in ListaPesate, clamped at
        /// 0. Call it only once, after all readings.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int Num = this.ListaPesate.Count;
            if (Num == 0)
            {
                _PunteggioEsame = 0;
                return;
            }

            int MaxVal = 9 * Num;

            _PunteggioEsame = (_PunteggioEsame * 100) / MaxVal;
            if (_PunteggioEsame < 0)
                _PunteggioEsame = 0;
        }

        /// <summary>
        /// Only releases the shared mask, forcing a reload on the next access.
        /// </summary>
        protected override void ResetEsameBersagli()
        {
            DisposeStatic();
        }
    }

    /// <summary>
    /// Struttura dati esame bio
    /// 
    /// LizardVersion 4.3
    /// </summary>
    [DataContract]
    public abstract class EsameBio : Esame
    {
        /// <summary>
        /// Holds the raw running total while readings arrive; CalcolaPunteggio then replaces it
        /// with a 0-or-higher percentage.
        /// </summary>
        protected int _PunteggioEsame;
        protected EsameBioEnum _TipoBio;
        protected int _NumeroBersagliCentrati;
        protected int _NumeroFuoriTraccia;
        protected int _NumeroBersagliTotali;

        #region Ripeti esami

        private bool _RipetiEsame;
        /// <summary>
        /// Starts at 1; nothing in the code shown here changes the repeat fields except the
        /// properties and Copia.
        /// </summary>
        private int _RipetiEsameCount = 1;
        private int _RipetiEsameIndex;
        public List<EsameBioBersaglio> ListaTarget = new List<EsameBioBersaglio>();
        /// <summary>
        /// ResetEsame restores these two drawing defaults.
        /// </summary>
        public EsameBioDisegnoEnum TipoDisegnoBaricentro = EsameBioDisegnoEnum.SferaBaricentroMini;
        public EsameBioDisegnoEnum TipoDisegnoBersaglioDefault = EsameBioDisegnoEnum.DisegnoBersaglio1;
        #endregion

        protected bool _EsameTerminato;
        protected int _UltimoBersaglioCoplito;

        /// <summary>
        /// Written by GestisciPesata before each AnalizzaPesata call. It holds either a mask pixel
        /// or Color.White for a point off the mask.
        /// </summary>
        [DataMember]
        protected Color CommandColor; //il colore que stiamo leggendo sulla maschera

        /// <summary>
        /// IsAudioPlaying and AudioPlayingCount form a countdown measured in readings. SuonaVoce
        /// and SuonaSuono start it, and GestisciPesata decrements it and clears the flag.
        /// </summary>
        [DataMember]
        protected bool IsAudioPlaying; //indica se in questo istante stiamo suonando un messaggio vocale
        [DataMember]
        protected int AudioPlayingCount = 0;

        /// <summary>
        /// Subclasses pass their EsameBioEnum here; LeggiMask turns it into the mask file name.
        /// </summary>
        protected EsameBio(EsameBioEnum Tipo)
        {
            _TipoBio = Tipo;
        }

        /// <summary>
        /// Each subclass returns its own static cached bitmap and loads it on first use.
        /// </summary>
        protected abstract Bitmap EsameMask { get; }

        /// <summary>
        /// Loads the file at path Img/Bio_&lt;numeric TipoBio&gt;.png, relative to the current
        /// directory; for example, a type value of 3 gives Img\Bio_3.png on Windows. If loading
        /// fails, the error is logged and the method returns a blank 438×400 bitmap. That size
        /// matches the centre pixel (219, 200) used in GestisciPesata, so every bounds check still
        /// behaves. A blank pixel matches no palette colour, so no reading is scored.
        /// </summary>
        protected Bitmap LeggiMask()
        {
            Bitmap b = null;
            try
            {
                b = (Bitmap)Image.FromFile("Img" + System.IO.Path.DirectorySeparatorChar + "Bio_" + ((int)this._TipoBio).ToString() + ".png");
            }
            catch (Exception e)
            {
                b = new Bitmap(438, 400);
                Log.writeLog("ERRORE CARICAMENTO IMG BIO: " + e.ToString());
            }
            return b;
        }

        protected abstract void AnalizzaPesata(Pesata p, PointF Baricentro);
        protected abstract void CalcolaPunteggio();
        protected abstract void ResetEsameBersagli();

        #region Proprietà

        /// <summary>
        /// Alias for IDESAME: reading or writing either one uses the same value.
        /// </summary>
        [DataMember]
        public int IDESAMEBIO
        {
            get
            {
                return this.IDESAME;
            }

            set
            {
                this.IDESAME = value;
            }
        }

        /// <summary>
        /// Raw running total during the test; after CalcolaPunteggioFinale, a percentage of 0 or
        /// more.
        /// </summary>
        [DataMember]
        public int PunteggioEsame
        {
            get
            {
                return _PunteggioEsame;
            }

            set
            {
                _PunteggioEsame = value;
            }
        }

        [DataMember]
        public EsameBioEnum TipoBio
        {
            get
            {
                return _TipoBio;
            }

            set
            {
                _TipoBio = value;
            }
        }

        [DataMember]
        public int NumeroBersagliCentrati
        {
            get
            {
                return _NumeroBersagliCentrati;
            }

            set
            {
                _NumeroBersagliCentrati = value;
            }
        }

        [DataMember]
        public int NumeroFuoriTraccia
        {
            get
            {
                return _NumeroFuoriTraccia;
            }

            set
            {
                _NumeroFuoriTraccia = value;
            }
        }

        [DataMember]
        public int NumeroBersagliTotali
        {
            get
            {
                return _NumeroBersagliTotali;
            }

            set
            {
                _NumeroBersagliTotali = value;
            }
        }

        //Identifica il tipo di esame
        public override string TipoEsame
        {
            get
            {
                // Looks up the localized title by _CODESAME and falls back to the raw code. Either
                // way the current score is appended, for example "BIOPOS (50)".
                if (ValbeFen.Data.Istanze.IstanzaTipoEsamiBio.ContainsKey(_CODESAME) == true)
                    return ValbeFen.Data.Istanze.IstanzaTipoEsamiBio[_CODESAME].CodTitoloLocalizzato + " (" + _PunteggioEsame.ToString() + ")";
                else
                    return _CODESAME + " (" + _PunteggioEsame.ToString() + ")";
            }
        }

        public override string TipoEsameConStudio
        {
            get
            {
                // Adds the external code in brackets only when it is non-empty. CodEsterno is
                // expected to be non-null, because its Length is read directly.
                string s = this.TipoEsame;
                string studio = this.CodEsterno;
                if (studio.Length > 0)
                   s += " [" + studio + "]";
                return s;
            }
        }

        [DataMember]
        public bool RipetiEsame
        {
            get
            {
                return _RipetiEsame;
            }

            set
            {
                _RipetiEsame = value;
            }
        }

        [DataMember]
        public int RipetiEsameIndex
        {
            get
            {
                return _RipetiEsameIndex;
            }

            set
            {
                _RipetiEsameIndex = value;
            }
        }

        [DataMember]
        public int RipetiEsameCount
        {
            get
            {
                return _RipetiEsameCount;
            }

            set
            {
                _RipetiEsameCount = value;
            }
        }

        /// <summary>
        /// Releases the cached masks of all eight test classes that the factories can create, so
        /// each one is read from disk on its next use.
        /// </summary>
        public static void DisposeStaticBio()
        {
            EsameBioLabirintoO.DisposeStatic();
            EsameBioLabirintoA.DisposeStatic();
            EsameBioSpiraleO.DisposeStatic();
            EsameBioSpiraleA.DisposeStatic();
            EsameBioPostura.DisposeStatic();
            EsameBioPosizioneAutomatica.DisposeStatic();
            EsameBioPosizioneManuale.DisposeStatic();
            EsameBioOvali.DisposeStatic();
        }

        [DataMember]
        public bool EsameTerminato
        {
            get
            {
                return _EsameTerminato;
            }

            set
            {
                _EsameTerminato = value;
            }
        }

        [DataMember]
        public int UltimoBersaglioCoplito
        {
            get
            {
                return _UltimoBersaglioCoplito;
            }

            set
            {
                _UltimoBersaglioCoplito = value;
            }
        }

        #region ScalaShift

        /// <summary>
        /// Shared by every test. GestisciPesata multiplies the centre of pressure by this value
        /// before mapping it to pixels; the default is 3.
        /// </summary>
        private static float _ScalaShift = 3;
        [DataMember]
        public static float ScalaShift { get { return _ScalaShift; } set { _ScalaShift = value; } }

        #endregion

        #endregion

        /// <summary>
        /// Blocks new cues for twice _Hz readings before the sound is started. GestisciPesata
        /// counts those readings down.
        /// </summary>
        protected void SuonaVoce(String voce)
        {
            AudioPlayingCount = Convert.ToInt32(_Hz * 2);
            IsAudioPlaying = true;
            Audio.SuonaVoce(voce);
        }

        /// <summary>
        /// Same as SuonaVoce, but the block lasts only _Hz readings.
        /// </summary>
        protected void SuonaSuono(String suono)
        {
            AudioPlayingCount = Convert.ToInt32(_Hz * 1);
            IsAudioPlaying = true;
            Audio.SuonaSuono(suono);
        }

        /// <summary>
        /// Entry point for each reading. The audio countdown is handled first, so a cue that ends
        /// on this reading lets AnalizzaPesata start a new one in the same call. Example: if
        /// SuonaVoce sets the count to 100, the next 100 readings count it down to 0, and the 101st
        /// clears IsAudioPlaying.
        /// </summary>
        public void GestisciPesata(Pesata p)
        {
            if (IsAudioPlaying == true)
            {
                if (AudioPlayingCount > 0)
                    AudioPlayingCount--;
                else
                {
                    IsAudioPlaying = false;
                    AudioPlayingCount = 0;
                }
            }

            // PointF is a struct, so this is a copy; scaling it does not change the reading p.
            PointF BaricentroGenerale = p.BaricentroGenerale;

            //Moltiplico per la Scala
            BaricentroGenerale.X = ScalaShift * BaricentroGenerale.X;
            BaricentroGenerale.Y = ScalaShift * BaricentroGenerale.Y;

            // Maps the scaled point to the mask: (0,0) lands on pixel (219, 200). Y is subtracted
            // because image rows grow downward. Example: a centre of (10, 5) with ScalaShift 3
            // becomes (30, 15), which is pixel (249, 185).
            int x = 219 + Convert.ToInt32(BaricentroGenerale.X);
            int y = 200 - Convert.ToInt32(BaricentroGenerale.Y);

            // The bounds check uses the real mask size, so a mask of any size works. Points off
            // the mask get Color.White, which AnalizzaPesata ignores.
            Bitmap maschera = this.EsameMask;
            if (x >= 0 && x < maschera.Width)
            {
                if (y >= 0 && y < maschera.Height)
                    CommandColor = maschera.GetPixel(x, y);
                else
                    CommandColor = Color.White;
            }
            else
                CommandColor = Color.White;

            AnalizzaPesata(p, BaricentroGenerale);
        }

        /// <summary>
        /// Must be called once, after the last GestisciPesata, because the score is normalized in
        /// place.
        /// </summary>
        public void CalcolaPunteggioFinale()
        {
            CalcolaPunteggio();
        }

        /// <summary>
        /// Prepares the object for a new run. It clears the score and counters and releases the
        /// cached mask. ListaTarget, _NumeroBersagliTotali, the repeat fields and the audio
        /// countdown are left unchanged.
        /// </summary>
        public void ResetEsame()
        {
            this.TipoDisegnoBaricentro = EsameBioDisegnoEnum.SferaBaricentroMini;
            this.TipoDisegnoBersaglioDefault = EsameBioDisegnoEnum.DisegnoBersaglio1;
            _UltimoBersaglioCoplito = 0;
            _NumeroBersagliCentrati = 0;
            _NumeroFuoriTraccia = 0;
            _PunteggioEsame = 0;
            _EsameTerminato = false;
            ResetEsameBersagli();
        }

        /// <summary>
        /// Any enum value without a case falls back to a Postura test.
        /// </summary>
        public static EsameBio FromTipo(EsameBioEnum Tipo)
        {
            switch (Tipo)
            {
                case EsameBioEnum.Postura:
                    return new EsameBioPostura();

                case EsameBioEnum.Ovali:
                    return new EsameBioOvali();

                case EsameBioEnum.SpiraleOraria:
                    return new EsameBioSpiraleO();

                case EsameBioEnum.SpiraleAntiOraria:
                    return new EsameBioSpiraleA();

                case EsameBioEnum.LabirintoOrario:
                    return new EsameBioLabirintoO();

                case EsameBioEnum.LabirintoAntiOrario:
                    return new EsameBioLabirintoA();

                case EsameBioEnum.PosizioneAutomatica:
                    return new EsameBioPosizioneAutomatica();

                case EsameBioEnum.PosizioneManuale:
                    return new EsameBioPosizioneManuale();

                default:
                    return new EsameBioPostura();

            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the test code. A null or unknown code falls to default
        /// and yields a Postura test.
        /// </summary>
        public static EsameBio FromCODESAME(String codEsame)
        {
            switch (codEsame)
            {
                case "BIOPOS":
                    return new EsameBioPostura();

                case "BIOOV":
                    return new EsameBioOvali();

                case "BIOSPO":
                    return new EsameBioSpiraleO();

                case "BIOSPA":
                    return new EsameBioSpiraleA();

                case "BIOLABO":
                    return new EsameBioLabirintoO();

                case "BIOLABA":
                    return new EsameBioLabirintoA();

                case "BIOPOSA":
                    return new EsameBioPosizioneAutomatica();

                case "BIOPOSM":
                    return new EsameBioPosizioneManuale();

                default:
                    return new EsameBioPostura();
            }
        }

        /// <summary>
        /// Copies from origine into destinazione. Lists and bitmaps are assigned by reference, so
        /// both objects then share them.
        /// </summary>
        public static void Copia(EsameBio origine, EsameBio destinazione)
        {
            // Copies the audio countdown and flag too, so a cue that is still blocking carries
            // over to the destination.
            destinazione.AudioPlayingCount = origine.AudioPlayingCount;
            destinazione.BitArr = origine.BitArr;
            destinazione.Canale = origine.Canale;
            destinazione.Checked = origine.Checked;
            destinazione.CodDottoreEsterno = origine.CodDottoreEsterno;
            destinazione.CODESAME = origine.CODESAME;
            destinazione.CodStudioEsterno = origine.CodStudioEsterno;
            destinazione.CommandColor = origine.CommandColor;
            destinazione.Data = origine.Data;
            destinazione.DatiEsame = origine.DatiEsame;
            destinazione.DatiEsameDx = origine.DatiEsameDx;
            destinazione.DatiEsameSx = origine.DatiEsameSx;
            destinazione.DatiPesate = origine.DatiPesate;
            destinazione.Descrizione = origine.Descrizione;
            destinazione.DurataEsame_ms = origine.DurataEsame_ms;
            destinazione.EsameTerminato = origine.EsameTerminato;
            destinazione.FotoFineEsame = origine.FotoFineEsame;
            destinazione.Hz = origine.Hz;
            destinazione.IDESAME = origine.IDESAME;
            // Writes the same value just copied to IDESAME, because the property is an alias.
            destinazione.IDESAMEBIO = origine.IDESAMEBIO;
            destinazione.IDPAZIENTE = origine.IDPAZIENTE;
            destinazione.IDSTUDIO = origine.IDSTUDIO;
            destinazione.IsAudioPlaying = origine.IsAudioPlaying;
            destinazione.ListaPesate = origine.ListaPesate;
            // An empty or null source list leaves the destination's own ListaTarget unchanged.
            if (origine.ListaTarget != null && origine.ListaTarget.Count > 0)
                destinazione.ListaTarget = origine.ListaTarget;
            destinazione.MonoPodalico = origine.MonoPodalico;
            destinazione.Note = origine.Note;
            destinazione.NumeroBersagliCentrati = origine.NumeroBersagliCentrati;
            destinazione.NumeroBersagliTotali = origine.NumeroBersagliTotali;
            destinazione.NumeroFuoriTraccia = origine.NumeroFuoriTraccia;
            // Copies whichever score the source holds at that moment, raw or already normalized.
            destinazione.PunteggioEsame = origine.PunteggioEsame;
            destinazione.RipetiEsame = origine.RipetiEsame;
            destinazione.RipetiEsameCount = origine.RipetiEsameCount;
            destinazione.RipetiEsameIndex = origine.RipetiEsameIndex;
            destinazione.Stato = origine.Stato;
            destinazione.TipoBio = origine.TipoBio;
            destinazione.TipoDisegnoBaricentro = origine.TipoDisegnoBaricentro;
            destinazione.TipoDisegnoBersaglioDefault = origine.TipoDisegnoBersaglioDefault;
            destinazione.UltimoBersaglioCoplito = origine.UltimoBersaglioCoplito;
            destinazione.VersioneSoftware = origine.VersioneSoftware;
        }
    }


    /// <summary>
    /// Struttura dati logici che rappresenta una prestazione dell'utente
    /// Per LizardVersion 4.3
    /// </summary>
    [DataContract]
    public class Procedura
    {
        /// <summary>
        /// Plain data-contract record whose fields are reached only through the matching
        /// properties.
        /// </summary>
        private int _IDPROCEDURA;
        private String _Nome;
        private String _Descrizione;
        private bool _EntitaUtente;

        private uint _BitArr;

        private int _TipoHardware;

        public Procedura()
        {
        }

        #region Proprietà

        [DataMember]
        public int IDPROCEDURA
        {
            get
            {
                return _IDPROCEDURA;
            }

            set
            {
                _IDPROCEDURA = value;
            }
        }

        [DataMember]
        public String Nome
        {
            get
            {
                return _Nome;
            }

            set
            {
                _Nome = value;
            }
        }

        [DataMember]
        public String Descrizione
        {
            get
            {
                return _Descrizione;
            }

            set
            {
                _Descrizione = value;
            }
        }

        [DataMember]
        public bool EntitaUtente
        {
            get
            {
                return _EntitaUtente;
            }

            set
            {
                _EntitaUtente = value;
            }
        }

        [DataMember]
        public uint BitArr
        {
            get
            {
                return _BitArr;
            }

            set
            {
                _BitArr = value;
            }
        }

        [DataMember]
        public int TipoHardware
        {
            get
            {
                return _TipoHardware;
            }

            set
            {
                _TipoHardware = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the name, or null if none was set.
        /// </summary>
        public override string ToString()
        {
            return _Nome;
        }

    }
}
