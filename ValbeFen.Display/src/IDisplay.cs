using System.Drawing;

using ValbeFen.Interfaces;

namespace ValbeFen.Display
{
    /// <summary>
    /// Interfaccia per la gestione del Display in Lizard Suite
    /// </summary>
    public interface IDisplay
    {
        /// <summary>
        /// Stato inizializzazione
        /// </summary>
        /// <returns></returns>
        bool IsInizialized();

        /// <summary>
        /// Metodo da richiamare con la pesata da stampare
        /// </summary>
        void StampaPesata(IPesata p);

        /// <summary>
        /// Configurare il display a seconda della pedana
        /// </summary>
        /// <param name="num"></param>
        void SetupDisplay(int num);

        /// <summary>
        /// Stampa a schermo del rendering indicato, da richiamare in fase di aggiornamento
        /// </summary>
        void ScreenRefresh();

        /// <summary>
        /// Metodo per resettare il display a inizio di una nuova pesta
        /// </summary>
        void DisplayReset();

        /// <summary>
        /// Funzione di chiusura del driver se necessario
        /// </summary>
        void DisplayClose();

        /// <summary>
        /// Funzione di Inizializzazione
        /// </summary>
        /// <returns></returns>
        bool DisplayInizialize();

        /// <summary>
        /// Funzione per aggiornare il ritorno di una screenshot del rendering attivo
        /// </summary>
        /// <returns></returns>
        Bitmap ScreenShot();

        /// <summary>
        /// Metodo di setup per influenzare il rendering a seconda dell'esame settato
        /// </summary>
        void SetupEsame(IEsame es);
    }
}
