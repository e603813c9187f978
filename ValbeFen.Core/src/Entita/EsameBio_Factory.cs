/*
 * Converts between a neutral EsameBio carrier and the concrete subclass selected by its TipoBio
 * value. GeneraIstanzaFactory wraps any EsameBio into a factory instance with the same TipoBio and
 * copies its data with EsameBio.Copia. GeneraIstanzaCorretta goes the other way: it creates the
 * subclass that matches TipoBio and copies the data into it. The list methods apply these
 * conversions element by element. The factory instance cannot run an exam itself, because its
 * overrides of the exam logic throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace ValbeFen.Entita
{
    [DataContract]
    public class EsameBio_Factory : EsameBio
    {
        /// <summary>
        /// The type passed here is what GeneraIstanzaCorretta later uses to choose the concrete
        /// class.
        /// </summary>
        public EsameBio_Factory(EsameBioEnum Tipo)
            :base(Tipo)
        {
  
        }

        /// <summary>
        /// Converts this instance by delegating to the static overload.
        /// </summary>
        public EsameBio GeneraIstanzaCorretta()
        {
            return GeneraIstanzaCorretta(this);
        }

        /// <summary>
        /// A null input returns null. The chain tests TipoBio against eight values, each mapped to
        /// its own subclass. Example: TipoBio Ovali creates an EsameBioOvali, and Copia then fills
        /// it from es. Any other TipoBio returns null before any copying.
        /// </summary>
        public static EsameBio GeneraIstanzaCorretta(EsameBio_Factory es)
        {
            if (es == null)
            {
                return null;
            }

            EsameBio newE = null;
            if (es.TipoBio == EsameBioEnum.LabirintoAntiOrario)
            {
                newE = new EsameBioLabirintoA();
            }
            else
                if (es.TipoBio == EsameBioEnum.LabirintoOrario)
                {
                    newE = new EsameBioLabirintoO();
                }
                else
                    if (es.TipoBio == EsameBioEnum.Ovali)
                    {
                        newE = new EsameBioOvali();
                    }
                    else
                        if (es.TipoBio == EsameBioEnum.PosizioneAutomatica)
                        {
                            newE = new EsameBioPosizioneAutomatica();
                        }
                        else
                            if (es.TipoBio == EsameBioEnum.PosizioneManuale)
                            {
                                newE = new EsameBioPosizioneManuale();
                            }
                            else
                                if (es.TipoBio == EsameBioEnum.Postura)
                                {
                                    newE = new EsameBioPostura();
                                }
                                else
                                    if (es.TipoBio == EsameBioEnum.SpiraleAntiOraria)
                                    {
                                        newE = new EsameBioSpiraleA();
                                    }
                                    else
                                        if (es.TipoBio == EsameBioEnum.SpiraleOraria)
                                        {
                                            newE = new EsameBioSpiraleO();
                                        }
                                        else
                                        {
                                            return null; //nessuna conversione possibile
                                        }

            // Runs only once newE exists. The arguments are source then destination, the same
            // order GeneraIstanzaFactory uses.
            EsameBio.Copia(es, newE);
            return newE;
        }

        public static EsameBio_Factory GeneraIstanzaFactory(EsameBio es)
        {
            if (es == null)
            {
                return null;
            }

            // Passing es.TipoBio to the constructor makes a later GeneraIstanzaCorretta on the
            // result pick the same subclass as the original.
            EsameBio_Factory newE = new EsameBio_Factory(es.TipoBio);
            EsameBio.Copia(es, newE);

            return newE;
        }

        /// <summary>
        /// A null list returns null and an empty list returns an empty list. A null element becomes
        /// a null entry, so the result always has the same count and order as the input.
        /// </summary>
        public static List<EsameBio_Factory> GeneraListaFactory(List<EsameBio> list)
        {
            if (list == null)
            {
                return null;
            }

            List<EsameBio_Factory> newList = new List<EsameBio_Factory>();
            foreach (EsameBio li in list)
            {
                newList.Add(EsameBio_Factory.GeneraIstanzaFactory(li));
            }

            return newList;
        }

        /// <summary>
        /// The result keeps the input's count and order. An element that is null, or whose TipoBio
        /// has no matching branch, becomes a null entry rather than being skipped.
        /// </summary>
        public static List<EsameBio> GeneraListaCorretta(List<EsameBio_Factory> list)
        {
            if (list == null)
            {
                return null;
            }

            List<EsameBio> newList = new List<EsameBio>();
            foreach (EsameBio_Factory li in list)
            {
                newList.Add(EsameBio_Factory.GeneraIstanzaCorretta(li));
            }

            return newList;
        }
        
        #region Metodi Vuoti
        //Metodi non necessari
        protected override Bitmap EsameMask { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Like EsameMask, these overrides throw on every call, so analysis, scoring and target
        /// resets must run on the object returned by GeneraIstanzaCorretta.
        /// </summary>
        protected override void AnalizzaPesata(Pesata p, PointF Baricentro)
        {
            throw new NotSupportedException();
        }

        protected override void CalcolaPunteggio()
        {
            throw new NotSupportedException();
        }

        protected override void ResetEsameBersagli()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
