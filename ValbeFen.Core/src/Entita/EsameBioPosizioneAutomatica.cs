/*
 * Runs a target exam that places one green target at a time at a random offset from a fixed point,
 * steering away from the baricentre's quadrant. Each sample's CommandColor is compared with
 * CTarget. A match counts a hit, marks the newest target hit and exploded, wipes the shared mask
 * and places the next target through AggiungiBersaglio, which draws its 30x30 square into the
 * mask. The mask bitmap and its Graphics are created together on the first EsameMask read and
 * shared by all instances. ResetEsameBersagli releases both and empties the list.
 */
using ValbeFen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class EsameBioPosizioneAutomatica : EsameBio
    {
        #region override
        /// <summary>
        /// The single scoring colour, stored in every target and used to fill the square drawn into
        /// the mask.
        /// </summary>
        private static Color CTarget = Color.FromArgb(0, 255, 0);
        /// <summary>
        /// Stays null until EsameMask is first read. Until then AggiungiBersaglio still adds
        /// targets but draws nothing.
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
        /// Disposes the Graphics before the bitmap it draws on and nulls both even if Dispose
        /// throws, so the next EsameMask read builds a fresh pair.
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

        public EsameBioPosizioneAutomatica() 
            : base(EsameBioEnum.PosizioneAutomatica)
        {
            ResetEsameBersagli();
        }

        #region AnalizzaPesata

        protected override void AnalizzaPesata(Pesata p, PointF Baricentro)
        {
            bool changeTarget = false;

            // quando non ho ancora nemmeno un bersaglio visulizzato
            if (ListaTarget.Count == 0)
            {
                // The empty-list case also bypasses the white check below, so the first target is
                // placed on the first sample whatever its colour.
                changeTarget = true;
            }

            // controllo normale su oggetto colore, solo se non sto cambiando posizione per esplosione target!
            if (!changeTarget && CommandColor == Color.White)
            {
                return;
            }

            //se ce lo scarabocchio del bersaglio > ottengo il punteggio
            if (CommandColor.Equals(CTarget))
            {
                // aumento numero di target centrati
                _NumeroBersagliCentrati++;
                // A hit counts even while audio is already playing; only the beep is skipped.
                if (!IsAudioPlaying)
                {
                    SuonaSuono("Test");
                }

                // AggiungiBersaglio explodes every earlier target, so the newest one is the one in
                // play and the one marked here.
                int _pos = ListaTarget.Count - 1;
                if (_pos >= 0)
                {
                    ListaTarget[_pos].TipoBersaglio = EsameBioDisegnoEnum.TargetColpito;
                    ListaTarget[_pos].IsEsploso = true;
                }
                if (gMask!=null)
                {
                    // Wiping to white removes the hit square from the mask before
                    // AggiungiBersaglio draws the next one.
                    lock (gMask)
                    {
                        gMask.Clear(Color.White);
                    }
                }
                changeTarget = true;
            }
            // se devo cambiare posizione, tengo conto del quadrante del baricentro
            if (changeTarget)
            {
                // random per spostamenti
                Random rnd = new Random();
                // Next excludes its upper bound, so each offset magnitude is 10 to 149. Each
                // direction is positive for draws 0 to 4 out of 0 to 9, a 50% chance.
                int ranDeltaX = rnd.Next(10, 150);
                int ranDeltaY = rnd.Next(10, 150);

                // scelgo il verso degli spostamenti
                bool isPositiveX = rnd.Next(0, 10) < 5;
                bool isPositiveY = rnd.Next(0, 10) < 5;


                // registro il confronto tra quadrante + e - con il baricentro così da saper 
                // se sono nel suo quadrante o meno...
                bool isBaricentroFuoriQuadrante = false;
                // Zero counts as positive. The flag is set when the chosen signs point into the
                // baricentre's own quadrant, e.g. a baricentre at (-2, 5) with X negative and Y
                // positive.
                if (Baricentro.X >= 0 && Baricentro.Y >= 0)
                {
                    if (isPositiveX && isPositiveY)
                    {
                        isBaricentroFuoriQuadrante = true;
                    }
                }
                else if (Baricentro.X < 0 && Baricentro.Y >= 0)
                {
                    if (!isPositiveX && isPositiveY)
                    {
                        isBaricentroFuoriQuadrante = true;
                    }
                }
                else if (Baricentro.X < 0 && Baricentro.Y < 0)
                {
                    if (!isPositiveX && !isPositiveY)
                    {
                        isBaricentroFuoriQuadrante = true;
                    }
                }
                else if (Baricentro.X >= 0 && Baricentro.Y < 0)
                {
                    if (isPositiveX && !isPositiveY)
                    {
                        isBaricentroFuoriQuadrante = true;
                    }
                }

                // se il baricentro è nel quadrante selezionato per il lancio, cambio lato
                if (isBaricentroFuoriQuadrante)
                {
                    #region inverto quadrante
                    // Draws 0-2 flip X, 3-5 flip Y and 6-9 flip both (30/30/40%). Any of these
                    // flips moves the launch out of the baricentre's quadrant.
                    int rnd3 = rnd.Next(0, 10);
                    if (rnd3 < 3)
                    {
                        // inverto x
                        isPositiveX = !isPositiveX;
                    }
                    else if (rnd3 < 6)
                    {
                        // inverto y
                        isPositiveY = !isPositiveY;
                    }
                    else
                    {
                        // inverto entrambi
                        isPositiveX = !isPositiveX;
                        isPositiveY = !isPositiveY;
                    }

                    #endregion
                }

                if (!isPositiveX) 
                {
                    // controbilancio
                    ranDeltaX = (-1) * ranDeltaX;
                }
                
                if (!isPositiveY)
                {
                    // controbilancio
                    ranDeltaY = (-1) * ranDeltaY;
                }
                
                // aggiungo nuovo
                AggiungiBersaglio(ranDeltaX, ranDeltaY);
            }
        }

        /// <summary>
        /// Places the target at (219 + x, 200 - y), so a positive y moves it up the screen. The
        /// random offsets of ±10 to ±149 give X from 70 to 368 and Y from 51 to 349. The previous
        /// target is marked exploded even if it was never hit.
        /// </summary>
        public void AggiungiBersaglio(int x, int y)
        {
            if (ListaTarget.Count > 0)
            {
                ListaTarget[ListaTarget.Count - 1].IsEsploso = true;
            }

            // aggiungo nuovo
            _NumeroBersagliTotali++;
            ListaTarget.Add(new EsameBioBersaglio(219 + x, 200 - y, EsameBioDisegnoEnum.DisegnoBersaglioDefault, CTarget));

            // mascherina esame new quad
            if (gMask != null)
            {
                lock (gMask)
                {
                    // Clearing first leaves exactly one square in the mask, with its top-left
                    // corner at the target's coordinates.
                    gMask.Clear(Color.White);
                    gMask.FillRectangle(new Pen(CTarget).Brush, new Rectangle(219 + x, 200 - y, 30, 30));
                }
            }
        }
        #endregion

        #region CalcolaPunteggio
        /// <summary>
        /// With Hz = 100, campioniIn3Secondi is 300, so 4 hits over 1200 samples give
        /// 4*100*300/1200 = 100. One hit per 300 samples scores 100.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int NumeroPesateCorrenti = ListaPesate.Count;

            // controllo di sicurezza
            if (NumeroPesateCorrenti == 0)
            {
                _PunteggioEsame = 0;
                return;
            }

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
        /// With the list empty afterwards, the next AnalizzaPesata call places a fresh first
        /// target.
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
