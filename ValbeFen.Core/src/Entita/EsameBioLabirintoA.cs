/*
 * Scores a maze exam from each sample's CommandColor. An ARGB white counts as off track and beeps,
 * while the colour of the next expected target marks that target hit and moves on to the following
 * one. The constructor calls ResetEsameBersagli, which lays out 17 targets with distinct colours.
 * It also discards the mask bitmap that EsameMask loads lazily through LeggiMask and shares across
 * all instances. Reaching the last target sets _EsameTerminato, and CalcolaPunteggio turns
 * duration, hits, off-track samples and sample count into a score that never drops below zero.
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
    public class EsameBioLabirintoA : EsameBio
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
        /// Disposes the shared mask and nulls the field even if Dispose throws, so the next
        /// EsameMask read reloads it.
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
        /// ResetEsameBersagli calls DisposeStatic, so building a new instance also drops the mask
        /// cached for any other live instance of this class.
        /// </summary>
        public EsameBioLabirintoA() : base(EsameBioEnum.LabirintoAntiOrario)
        {
            ResetEsameBersagli();
        }

        #region AnalizzaPesata

        /// <summary>
        /// Colour equality in System.Drawing also compares known-colour identity. The first test
        /// therefore matches only the named Color.White, while an ARGB white such as COut reaches
        /// the off-track branch. Any other colour is compared only with the target at
        /// _UltimoBersaglioCoplito.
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
                // Off-track samples never reach the target check, beep or not, because that check
                // is the else branch.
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
                    // With 17 targets, hitting index 16 moves this to 17 and ends the exam.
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
        /// Example, evaluated left to right with 102000 ms, 17 targets, 17 hits and 3400 samples:
        /// 1020 / 17 = 60, *17 = 1020, *100 = 102000, /3400 = 30. The penalty is two-thirds of that
        /// score times the off-track fraction, so 170 off-track samples remove 170*20/3400 = 1 and
        /// leave 29.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int NumeroPesateCorrenti = ListaPesate.Count;

            // controllo di sicurezza
            if (NumeroPesateCorrenti == 0 || ListaTarget.Count == 0)
            {
                // Both counts are divisors in the formula below, so either being zero ends here
                // with a score of 0.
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
        /// List order, not fill order, sets the route: index 0 at (181,171) is the first target to
        /// hit and index 16 at (21,11) the last.
        /// </summary>
        protected override void ResetEsameBersagli()
        {
            DisposeStatic();

            _NumeroBersagliTotali = 17;

            int[] arrx = new int[_NumeroBersagliTotali]; 
            int[] arry = new int[_NumeroBersagliTotali];

            // dall'altro verso il centro
            arrx[16] = 21;
            arry[16] = 11;

            arrx[15] = 373;
            arry[15] = 11; 

            arrx[14] = 373; 
            arry[14] = 355;

            arrx[13] = 61;
            arry[13] = 355;

            arrx[12] = 61;
            arry[12] = 51;

            arrx[11] = 333;
            arry[11] = 51;

            arrx[10] = 333;
            arry[10] = 315;

            arrx[9] = 101;
            arry[9] = 315;

            arrx[8] = 101; 
            arry[8] = 91;

            arrx[7] = 293;
            arry[7] = 91;
            arrx[6] = 293; 
            arry[6] = 275;

            arrx[5] = 141;
            arry[5] = 275;

            arrx[4] = 141; 
            arry[4] = 131; 

            arrx[3] = 253; 
            arry[3] = 131;

            arrx[2] = 253;
            arry[2] = 235;

            arrx[1] = 181; 
            arry[1] = 235;

            arrx[0] = 181; 
            arry[0] = 171;


            // creata lista target
            ListaTarget = new List<EsameBioBersaglio>();
            for (int i = 0; i < arrx.Length; i++)
            {
                // Colours run from (0,255,0) at index 0 to (160,95,0) at index 16. Each index gets
                // its own colour, so AnalizzaPesata can tell the expected target apart. From index
                // 26 the red value would exceed 255, which FromArgb rejects.
                ListaTarget.Add(new EsameBioBersaglio(arrx[i], arry[i], EsameBioDisegnoEnum.TargetNormale, Color.FromArgb(10 * i, 255 - 10 * i, 0)));
            }
        }
        #endregion

        #endregion
    }
}
