/*
 * Scores a maze exam from each sample's CommandColor. An ARGB white is counted as off track with a
 * beep, and the colour of the next expected target marks it hit and advances to the one after.
 * ResetEsameBersagli, run by the constructor, sets out 17 distinctly coloured targets and releases
 * the mask bitmap. EsameMask loads that bitmap lazily via LeggiMask and keeps it in a static field
 * shared by every instance. Hitting the final target sets _EsameTerminato, and CalcolaPunteggio
 * derives a non-negative score from duration, hits, off-track samples and sample count.
 */
using ValbeFen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class EsameBioLabirintoO : EsameBio
    {

        // mask static
        private static Color COut = Color.FromArgb(255, 255, 255);
        private static Color CStrada = Color.FromArgb(0, 0, 204);
        private static Bitmap EsameMaskStatic = null;
        protected override Bitmap EsameMask {
            get {
                if(EsameMaskStatic != null)
                {
                    return EsameMaskStatic;
                }
                EsameMaskStatic = LeggiMask();
                return EsameMaskStatic;
            }
        }
        
        
        /// <summary>
        /// Nulls the shared field even when Dispose throws, so a later EsameMask read loads a new
        /// bitmap. With nothing cached it does nothing.
        /// </summary>
        public static void DisposeStatic()
        {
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


        #region override

        /// <summary>
        /// Because ResetEsameBersagli disposes the static mask, creating an instance also discards
        /// the mask any other instance of this class was using.
        /// </summary>
        public EsameBioLabirintoO() : base(EsameBioEnum.LabirintoOrario)
        {
            ResetEsameBersagli();
        }

        #region AnalizzaPesata

        /// <summary>
        /// System.Drawing colour equality checks known-colour identity as well as ARGB. Only the
        /// named Color.White is skipped at once, and an ARGB white like COut falls to the off-track
        /// branch. Other colours are matched solely against the target at _UltimoBersaglioCoplito,
        /// which enforces the hit order.
        /// </summary>
        protected override void AnalizzaPesata(Pesata p, PointF Baricentro)
        {
            // controllo paradosso zero dato che son 100Hz > non indico nessun punteggio!
            if (this.CommandColor == Color.White)
            {
                return;
            }

            // controllo se fuori schermo > tolgo punteggio
            if (this.CommandColor.Equals(COut))
            {
                // FUORI STRADA
                _NumeroFuoriTraccia++;
                // Whether or not the beep starts, an off-track sample skips the target check,
                // since that check sits in the else branch.
                if (!IsAudioPlaying)
                {
                    SuonaSuono("Test");
                    return;
                }
            }

            // controllo se ci sono ancora bersagli da prendere > altrimenti no conteggio
            else if (_UltimoBersaglioCoplito < ListaTarget.Count)
            {
                // controllo se il target e' colpito
                if (this.CommandColor.Equals(ListaTarget[_UltimoBersaglioCoplito].ColoreBersaglio))
                {
                    // imposto il bersaglio a colpito
                    ListaTarget[_UltimoBersaglioCoplito].TipoBersaglio = EsameBioDisegnoEnum.TargetColpito;

                    // aumento il numero di bersagli presi
                    _NumeroBersagliCentrati++;
                    // Only the target at this index can score next. With 17 targets, the hit on
                    // index 16 takes it to 17, which finishes the exam.
                    _UltimoBersaglioCoplito++;

                    // controllo se ho preso anche l'ultimo bersaglio
                    if (_UltimoBersaglioCoplito >= ListaTarget.Count)
                    {
                        _EsameTerminato = true;
                    }
                }
            }
            
        }
        #endregion

        #region CalcolaPunteggio
        /// <summary>
        /// Example with 102000 ms, 17 targets, 17 hits and 3400 samples, left to right: 1020 / 17 =
        /// 60, *17 = 1020, *100 = 102000, /3400 = 30. The penalty takes two-thirds of that times
        /// the off-track fraction, so 340 off-track samples remove 340*20/3400 = 2, leaving 28.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int NumeroPesateCorrenti = ListaPesate.Count;

            // controllo di sicurezza
            if (NumeroPesateCorrenti == 0 || ListaTarget.Count == 0)
            {
                // Both counts divide the formula below, so a zero in either ends here with a score
                // of 0.
                _PunteggioEsame = 0;
                return;
            }

            // calcolo il punteggio con il tempo massimo
            _PunteggioEsame = (DurataEsame_ms / 100) / (ListaTarget.Count) * _NumeroBersagliCentrati * 100 / NumeroPesateCorrenti;

            // tolgo il relativo ai punti fuori traccia
            _PunteggioEsame = _PunteggioEsame - (_NumeroFuoriTraccia * (_PunteggioEsame * 2 / 3) / NumeroPesateCorrenti);

            // CONTROLLO ANTIPARADOSSO : MAI MINORE DI ZERO!!!!
            if (_PunteggioEsame < 0)
            {
                _PunteggioEsame = 0;
            }
        }
        #endregion


        #region ResetEsameBersagli
        /// <summary>
        /// Index 0 at (21,11) is the first target to hit and index 16 at (181,171) the last, so the
        /// route runs from the outer corner inward.
        /// </summary>
        protected override void ResetEsameBersagli()
        {
            DisposeStatic();
                
            _NumeroBersagliTotali = 17;

            int[] arrx = new int[_NumeroBersagliTotali]; 
            int[] arry = new int[_NumeroBersagliTotali];

            // dall'esterno verso l'interno
            arrx[0] = 21;
            arry[0] = 11;

            arrx[1] = 373;
            arry[1] = 11; 

            arrx[2] = 373; 
            arry[2] = 355;

            arrx[3] = 61;
            arry[3] = 355;

            arrx[4] = 61;
            arry[4] = 51;

            arrx[5] = 333;
            arry[5] = 51;

            arrx[6] = 333;
            arry[6] = 315;

            arrx[7] = 101;
            arry[7] = 315;

            arrx[8] = 101; 
            arry[8] = 91;

            arrx[9] = 293;
            arry[9] = 91;
            arrx[10] = 293; 
            arry[10] = 275;

            arrx[11] = 141;
            arry[11] = 275;

            arrx[12] = 141; 
            arry[12] = 131; 

            arrx[13] = 253; 
            arry[13] = 131;

            arrx[14] = 253;
            arry[14] = 235;

            arrx[15] = 181; 
            arry[15] = 235;

            arrx[16] = 181; 
            arry[16] = 171;


            // creata lista target
            ListaTarget = new List<EsameBioBersaglio>();
            for (int i = 0; i < arrx.Length; i++)
            {
                // Colour (10*i, 255-10*i, 0) is unique per index, from (0,255,0) to (160,95,0) at
                // index 16, and that uniqueness lets AnalizzaPesata recognise the expected target.
                // Indexes of 26 or more would give a red value above 255, which FromArgb rejects.
                ListaTarget.Add(new EsameBioBersaglio(arrx[i], arry[i], EsameBioDisegnoEnum.TargetNormale, Color.FromArgb(10 * i, 255 - 10 * i, 0)));
            }
        }
        #endregion

        #endregion
    }
}
