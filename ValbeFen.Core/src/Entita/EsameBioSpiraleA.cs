/*
 * Scores a spiral exam from each sample's CommandColor. An ARGB white counts as off track and
 * beeps, and the colour of the next expected target marks it hit and advances to the next.
 * ResetEsameBersagli, called from the constructor, sets out 15 distinctly coloured targets. It
 * also releases the mask bitmap that EsameMask loads lazily via LeggiMask and shares among all
 * instances. Hitting the last target sets _EsameTerminato, and CalcolaPunteggio derives a score
 * that never goes below zero.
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
    public class EsameBioSpiraleA : EsameBio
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
        /// Nulls the static field even when Dispose throws, so the next EsameMask read loads a new
        /// bitmap.
        /// </summary>
        public static void DisposeStatic()
        {
            if(EsameMaskStatic != null)
            {
                try 
	            {	        
		            EsameMaskStatic.Dispose();
	            }
	            catch {}
                EsameMaskStatic = null;
            }
        }

        #region override

        /// <summary>
        /// ResetEsameBersagli calls DisposeStatic, so a new instance also discards the mask cached
        /// for other instances of this class.
        /// </summary>
        public EsameBioSpiraleA() : base(EsameBioEnum.SpiraleAntiOraria)
        {
            ResetEsameBersagli();
        }

        #region AnalizzaPesata

        /// <summary>
        /// Colour equality in System.Drawing compares known-colour identity too, so only the named
        /// Color.White is skipped at once. An ARGB white like COut goes to the off-track branch.
        /// Other colours are matched only against the target at _UltimoBersaglioCoplito.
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
                // Off-track samples skip the target check whether or not the beep plays, since
                // that check is the else branch.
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
                    // With 15 targets, the hit on index 14 brings this to 15, the list length,
                    // which finishes the exam.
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
        /// Example with 90000 ms, 15 targets, 15 hits and 3000 samples, left to right: 900 / 15 =
        /// 60, *15 = 900, *100 = 90000, /3000 = 30. Two-thirds of that, scaled by the off-track
        /// fraction, is then subtracted, so 150 off-track samples remove 150*20/3000 = 1 and leave
        /// 29.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int NumeroPesateCorrenti = ListaPesate.Count;

            // controllo di sicurezza
            if (NumeroPesateCorrenti == 0 || ListaTarget.Count == 0)
            {
                // Both counts are divisors below, so either being zero stops here with a score of
                // 0.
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
        /// The 15 points are written from index 14 down, yet AnalizzaPesata consumes them upward.
        /// Index 0 at (239,192) comes first and index 14 at (19,192) last.
        /// </summary>
        protected override void ResetEsameBersagli()
        {
            DisposeStatic();
            _NumeroBersagliTotali = 15;

            int[] arrx = new int[_NumeroBersagliTotali];
            int[] arry = new int[_NumeroBersagliTotali];

            // creo array in modo manuale
            arrx[14] = 19; arry[14] = 192;
            arrx[13] = 211; arry[13] = 3;
            arrx[12] = 404; arry[12] = 192;
            arrx[11] = 239; arry[11] = 357;
            arrx[10] = 74; arry[10] = 192;
            arrx[9] = 211; arry[9] = 58;
            arrx[8] = 349; arry[8] = 192;
            arrx[7] = 239; arry[7] = 302;
            arrx[6] = 129; arry[6] = 192;
            arrx[5] = 211; arry[5] = 113;
            arrx[4] = 294; arry[4] = 192;
            arrx[3] = 239; arry[3] = 247;
            arrx[2] = 184; arry[2] = 192;
            arrx[1] = 211; arry[1] = 168;
            arrx[0] = 239; arry[0] = 192;

            // creata lista target
            ListaTarget = new List<EsameBioBersaglio>();
            for (int i = 0; i < arrx.Length; i++)
            {
                // Colour (10*i, 255-10*i, 0) differs for each index, from (0,255,0) to (140,115,0)
                // at index 14. From index 26 the red value would exceed 255, which FromArgb
                // rejects.
                ListaTarget.Add(new EsameBioBersaglio(arrx[i], arry[i], EsameBioDisegnoEnum.TargetNormale, Color.FromArgb(10 * i, 255 - 10 * i, 0)));
            }
        }
        #endregion

        #endregion
    }
}
