/*
 * Tracks the progress of an operation and notifies listeners. StatoStep holds a step number, a
 * StatoStepEnum state and a return code. Each Set call stores the step and state, then raises
 * StatoUpdate synchronously with a code and message, which are 0 and empty unless given. CodReturn
 * is kept separately: Set never changes it and changing it raises no event.
 */
using System;

namespace ValbeFen.Pedana
{
    #region Classi e tipi di appoggio per la gestione di eventi

    public delegate void StatoStepHandler(StatoStep sender, StatoStepEventArgs e);

    public delegate void PesataLettaHandler(object sender, PesataLettaEventArgs e);
    public delegate void BufferPesataLettoHandler(object sender, BufferPesataLettoEventArgs e);

    public enum StatoStepEnum { Avvio, InCorso, Terminato, Errore, ErroreNonBloccante }

    /// <summary>
    /// Plain carrier for the event; the parameterless form gives Codice 0 and an empty Messaggio.
    /// </summary>
    public class StatoStepEventArgs : EventArgs
    {
        int _Codice = 0;
        string _Messaggio = String.Empty;
        public StatoStepEventArgs() { }
        public StatoStepEventArgs(int codice, string messaggio)
        {
            _Codice = codice;
            _Messaggio = messaggio;
        }
        public int Codice { get { return _Codice; } set { _Codice = value; } }
        public string Messaggio { get { return _Messaggio; } set { _Messaggio = value; } }
    }

    #endregion

    public class StatoStep
    {
        //Stato generale della operazione corrente
        private int _Step;
        private int _CodReturn = 0;
        private StatoStepEnum _Stato;

        public int Step { get { return _Step; } set { _Step = value; } }
        public int CodReturn { get { return _CodReturn; } set { _CodReturn = value; } }
        public StatoStepEnum Stato { get { return _Stato; } set { _Stato = value; } }

        public StatoStep() { 
            Step = 0; 
        }

        /// <summary>
        /// Fields are assigned before the event fires, so handlers read the new Step and Stato from
        /// sender.
        /// </summary>
        public void Set(int step, StatoStepEnum stato) {
            _Step = step;
            _Stato = stato;
            OnStatoUpdate(new StatoStepEventArgs());
        }

        public void Set(int step, StatoStepEnum stato, int codice, string messaggio)
        {
            _Step = step;
            _Stato = stato;
            OnStatoUpdate(new StatoStepEventArgs(codice, messaggio));
        }    

		#region EventHandler
        
        public event StatoStepHandler StatoUpdate;

        /// <summary>
        /// With no subscribers nothing happens. Handlers run on the caller's thread before Set
        /// returns, and subclasses may override this method.
        /// </summary>
        public virtual void OnStatoUpdate(StatoStepEventArgs ea)
        {
            if (StatoUpdate != null)
            {
                StatoUpdate(this, ea);
            }
        }
		#endregion
    }
}
