/*
 * Runs a target exam in which targets are placed one at a time through
 * AggiungiBersaglioPosizioneAssoluta, with the position clamped to a fixed area. AnalizzaPesata
 * counts a hit when CommandColor equals CTarget, marks the newest target hit and exploded, and
 * wipes the shared mask, but it places no new target itself. The mask bitmap and its Graphics are
 * created together on the first EsameMask read and shared by all instances. ResetEsameBersagli
 * releases them and empties the list. Scores count hits per three seconds' worth of samples.
 */
using ValbeFen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class EsameBioPosizioneManuale : EsameBio
    {
        #region override
        private static Color CTarget = Color.FromArgb(0, 255, 0);
        /// <summary>
        /// Null until EsameMask is first read, so targets added before that are not drawn into the
        /// mask.
        /// </summary>
        private static Graphics gMask = null;
        private static Bitmap EsameMaskStatic = null;
        protected override Bitmap EsameMask {
            get {
                if(EsameMaskStatic != null)
                {
                    return EsameMaskStatic;
                }
                EsameMaskStatic = LeggiMask();
                gMask = Graphics.FromImage(EsameMaskStatic);
                return EsameMaskStatic;
            }
        }

        /// <summary>
        /// The Graphics is disposed before the bitmap it draws on, and both are nulled even if
        /// Dispose throws.
        /// </summary>
        public static void DisposeStatic()
        {
            // dispose il Graphics
            if (gMask != null)
            {
                try
                {
                    gMask.Dispose();
                }
                catch { }
                gMask = null;
            }
            // dispose il bitmap
            if (EsameMaskStatic != null)
            {
                try
                {
                    EsameMaskStatic.Dispose();
                }
                catch { }
                EsameMaskStatic = null;
            }
        }

        public EsameBioPosizioneManuale() : base(EsameBioEnum.PosizioneManuale)
        {
            ResetEsameBersagli();
        }

        #region AnalizzaPesata

        protected override void AnalizzaPesata(Pesata p, PointF Baricentro)
        {
            // controllo normale su oggetto colore
            if (this.CommandColor == Color.White)
            {
                return;
            }

            //se ce lo scarabocchio del bersaglio > ottengo il punteggio
            if (this.CommandColor.Equals(CTarget))
            {
                // aumento numero di target centrati
                _NumeroBersagliCentrati++;
                // The hit is counted even when the beep is skipped.
                if(!IsAudioPlaying)
                {
                    SuonaSuono("Test");
                }

                // Adding a target explodes every earlier one, so the newest target is the one in
                // play and the one marked.
                int _pos = ListaTarget.Count -1;
                if (_pos >= 0)
                {
                    ListaTarget[_pos].TipoBersaglio = EsameBioDisegnoEnum.TargetColpito;
                    ListaTarget[_pos].IsEsploso = true;
                }
                // Wiping to white removes the hit square; the mask stays blank until the next
                // target is added.
                if (gMask != null)
                {
                    lock (gMask)
                    {
                        gMask.Clear(Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Explodes the previous target even if it was missed, then clamps the position to X
        /// 10..409 and Y 10..400. For example, (5, 450) becomes (10, 400).
        /// </summary>
        public void AggiungiBersaglioPosizioneAssoluta(int abs_x, int abs_y)
        {
            // forzo il target precedente ad esplodere anche se magari non l'ho centrato
            if (ListaTarget.Count > 0)
            {
                ListaTarget[ListaTarget.Count-1].IsEsploso = true;
            }

            if (abs_x < 10)
            {
                abs_x = 10;
            }

            if (abs_x > 409)
            {
                abs_x = 409;
            }

            if (abs_y < 10)
            {
                abs_y = 10;
            }

            if (abs_y > 400)
            {
                abs_y = 400;
            }

            // aggiungo nuovo
            _NumeroBersagliTotali++;
            ListaTarget.Add(new EsameBioBersaglio(abs_x, abs_y, EsameBioDisegnoEnum.DisegnoBersaglioDefault, CTarget));

            // aggiorno EsameMask
            if (gMask != null)
            {
                lock (gMask)
                {
                    gMask.Clear(Color.White);
                    // Clearing first leaves one 30x30 square in the mask, with its top-left corner
                    // at the clamped position.
                    gMask.FillRectangle(new Pen(CTarget).Brush, new Rectangle(abs_x, abs_y, 30, 30));
                }
            }
        }
        #endregion

        #region CalcolaPunteggio
        protected override void CalcolaPunteggio()
        {
            int NumeroPesateCorrenti = ListaPesate.Count;

            // controllo di sicurezza
            if (NumeroPesateCorrenti == 0)
            {
                _PunteggioEsame = 0;
                return;
            }

            // Hz = 100 gives 300, so 2 hits over 600 samples score 2*100*300/600 = 100.
            int campioniIn3Secondi = Convert.ToInt32(3 * this.Hz);

            // calcolo il punteggio con il tempo massimo
            _PunteggioEsame = ((_NumeroBersagliCentrati * 100) * campioniIn3Secondi) / NumeroPesateCorrenti;

            // CONTROLLO ANTIPARADOSSO : MAI MINORE DI ZERO!!!!
            if (_PunteggioEsame < 0)
            {
                _PunteggioEsame = 0;
            }
        }
        #endregion


        #region ResetEsameBersagli
        /// <summary>
        /// Unlike the automatic exam, an empty list here just waits for the next
        /// AggiungiBersaglioPosizioneAssoluta call.
        /// </summary>
        protected override void ResetEsameBersagli()
        {
            // disposo oggetto MASK mantenuto in memoria
            DisposeStatic();

            // azzero 
            _NumeroBersagliTotali = 0;

            // creata lista target
            ListaTarget = new List<EsameBioBersaglio>();
        }
        #endregion

        #endregion
    }
}
