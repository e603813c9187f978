/*
 * Scores a spiral exam from each sample's CommandColor. An ARGB white is counted as off track with
 * a beep, while the colour of the next expected target marks it hit and moves on. The constructor
 * runs ResetEsameBersagli, which lays out 15 targets with distinct colours. It also drops the mask
 * bitmap that EsameMask loads lazily through LeggiMask and keeps in a static field for all
 * instances. The final hit sets _EsameTerminato, and CalcolaPunteggio produces a score clamped at
 * zero.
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
    public class EsameBioSpiraleO : EsameBio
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
        /// Since ResetEsameBersagli disposes the static mask, creating an instance also drops the
        /// mask held for any other instance of this class.
        /// </summary>
        public EsameBioSpiraleO() : base(EsameBioEnum.SpiraleOraria)
        {
            ResetEsameBersagli();
        }

        #region AnalizzaPesata

        /// <summary>
        /// System.Drawing colour equality checks known-colour identity as well as ARGB, so this
        /// first test catches only the named Color.White. An ARGB white such as COut is handled as
        /// off track. Any other colour is compared only with the target at _UltimoBersaglioCoplito,
        /// which forces hits in list order.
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
                // An off-track sample never reaches the target check, beep or not, because that
                // check is the else branch.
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
                    // With 15 targets, hitting index 14 moves this to 15 and ends the exam.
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
        /// Example with 90000 ms, 15 targets, 9 hits and 3000 samples: 900 / 15 = 60, *9 = 540,
        /// *100 = 54000, /3000 = 18. The penalty is two-thirds of 18 times the off-track fraction,
        /// so 250 off-track samples remove 250*12/3000 = 1 and leave 17.
        /// </summary>
        protected override void CalcolaPunteggio()
        {
            int NumeroPesateCorrenti = ListaPesate.Count;

            // controllo di sicurezza
            if (NumeroPesateCorrenti == 0 || ListaTarget.Count == 0)
            {
                // Both counts divide the formula below, so a zero in either returns a score of 0
                // here.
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
        protected override void ResetEsameBersagli()
        {
            // Index 0 at (19,192) is hit first and index 14 at (239,192) last, so the route runs
            // from the outside in.
            DisposeStatic();
            _NumeroBersagliTotali = 15;

            int[] arrx = new int[_NumeroBersagliTotali];
            int[] arry = new int[_NumeroBersagliTotali];

            // inversione di quello delle antiorarie
            arrx[0] = 19; arry[0] = 192;
            arrx[1] = 211; arry[1] = 3;
            arrx[2] = 404; arry[2] = 192;
            arrx[3] = 239; arry[3] = 357;
            arrx[4] = 74; arry[4] = 192;
            arrx[5] = 211; arry[5] = 58;
            arrx[6] = 349; arry[6] = 192;
            arrx[7] = 239; arry[7] = 302;
            arrx[8] = 129; arry[8] = 192;
            arrx[9] = 211; arry[9] = 113;
            arrx[10] = 294; arry[10] = 192;
            arrx[11] = 239; arry[11] = 247;
            arrx[12] = 184; arry[12] = 192;
            arrx[13] = 211; arry[13] = 168;
            arrx[14] = 239; arry[14] = 192;

            // creata lista target
            ListaTarget = new List<EsameBioBersaglio>();
            for (int i = 0; i < arrx.Length; i++)
            {
                // Each index gets its own colour, from (0,255,0) at index 0 to (140,115,0) at
                // index 14, which lets AnalizzaPesata recognise the expected target. Index 26 or
                // above would push red past 255, which FromArgb rejects.
                ListaTarget.Add(new EsameBioBersaglio(arrx[i], arry[i], EsameBioDisegnoEnum.TargetNormale, Color.FromArgb(10 * i, 255 - 10 * i, 0)));
            }
        }
        #endregion

        #endregion
    }
}
