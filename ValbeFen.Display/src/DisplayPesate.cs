using System;
using System.Drawing;
using System.Windows.Forms;

using ValbeFen.Interfaces;

namespace ValbeFen.Display
{
    /// <summary>
    /// Classe base da utilizzare per implementare un display dedicato al rendering delle singole pesate.
    /// </summary>
    public abstract class DisplayPesate : IDisplay
    {
        /// <summary>
        /// Finestra dove verrà renderizzata l'immagine generata.
        /// </summary>
        protected Control RenderWindow;

        /// <summary>
        /// Dimensione del rendering.
        /// </summary>
        protected Size RenderSize;

        /// <summary>
        /// Campo che indica se questo display è stato inizializzato correttamente.
        /// </summary>
        public bool Initialized;

        /// <summary>
        /// Eccezione che ha provocato il fallimento dell'inizializzazione.
        /// </summary>
        public Exception LastException;

        /// <summary>
        /// Dimensione finestra di rendering
        /// </summary>
        public Size Dimensione { get { if (RenderWindow != null) { return RenderWindow.Size; } return RenderSize; } }

        /// <summary>
        /// Flag che indica se la prima pesata è già stata stampata.
        /// </summary>
        protected bool PrimaPesataStampata;

        /// <summary>
        /// Flag per stampare lo sfondo una sola volta.
        /// </summary>
        protected bool SfondoStampato;

        /// <summary>
        /// Pennello dei baricentri
        /// </summary>
        public Pen BariPenLight = new Pen(Color.Blue);

        /// <summary>
        /// Pennello dei baricentri ideali
        /// </summary>
        public Pen BariPen = new Pen(Color.Gold);

        /// <summary>
        /// Pennello baricentri linea
        /// </summary>
        public Pen BariLinePenLight = new Pen(Color.Red);

        /// <summary>
        /// Pennello baricentri linea
        /// </summary>
        public Pen BariLinePen = new Pen(Color.DarkRed);

        /// <summary>
        /// Pennello sfondo
        /// </summary>
        public Pen LightGray = new Pen(Color.LightGray);

        /// <summary>
        /// Pennello x
        /// </summary>
        public Pen LightBlue = new Pen(Color.LightBlue);

        /// <summary>
        /// Pennello y
        /// </summary>
        public Pen LightPink = new Pen(Color.LightPink);

        /// <summary>
        /// Pennello nero
        /// </summary>
        public Pen Black = new Pen(Color.Black);

        /// <summary>
        /// Istanza esame
        /// </summary>
        protected IEsame IstanzaEsame;

        /// <summary>
        /// Errore nel rendering del device, metodo per controllare se si è verificato.
        /// </summary>
        public static bool DisplayError = false;

        /// <summary>
        /// Indica se visualizzare la pedana DESTRA o la pedana SINISTRA (0 o 1)
        /// </summary>
        protected static int NumPedana = 0;

        /// <summary>
        /// Colore di sfondo principale
        /// </summary>
        public static Color BackColor = Color.FromArgb(250, 252, 254);

        /// <summary>
        /// Colore di sfondo più chiaro per evidenziare alcuni elementi
        /// </summary>
        public static Color BackColorLight = Color.FromArgb(250, 252, 254);

        /// <summary>
        /// Float di shift X da aggiungere alla stampa della X
        /// </summary>
        public static float XShift = 1.2f;

        /// <summary>
        /// Float di shift X da aggiungere alla stampa della X
        /// </summary>
        public static float XBarShift = 3;

        /// <summary>
        /// Float di shift Y da aggiungere alla stampa della Y
        /// </summary>
        public static float YBarShift = 3;

        /// <summary>
        /// Stampa o meno dei baricentri
        /// </summary>
        public static bool StampaBaricentriIdeali = true;

        public DisplayPesate()
        {
            // With no window and an empty size, Dimensione reports 0x0 until SetupRenderWindow is
            // called.
            RenderSize = new Size();
        }

        /// <summary>
        /// This size is what Dimensione reports while no render window is attached.
        /// </summary>
        public DisplayPesate(Size size)
        {
            RenderSize = size;
        }

        public DisplayPesate(Control renderWindow)
        {
            // Once a window is set, Dimensione follows the control's current size and RenderSize
            // is ignored.
            RenderWindow = renderWindow;
        }

        /// <summary>
        /// Funzione per aggiungere il Control a posteriori, senza bisogno di cambiare l'istanza di classe
        /// </summary>
        /// <param name="renderWindow"></param>
        public void SetupRenderWindow(Control renderWindow)
        {
            // Replaces any previous window without changing the instance state; a null argument
            // makes Dimensione fall back to RenderSize.
            RenderWindow = renderWindow;
        }

        /// <summary>
        /// Metodo richiamabile da software per resettare il display per iniziare una nuova pesta senza la necessitá di ricreare tutti gli elementi
        /// </summary>
        public void DisplayReset()
        {
            // The exam is dropped on reset, so SetupEsame must be called again before the next
            // weighing if rendering depends on it.
            IstanzaEsame = null;
            // Clearing both flags makes the next weighing redraw the background and be handled as
            // the first one again; the render window, size and pens are kept.
            PrimaPesataStampata = SfondoStampato = false;
        }

        /// <summary>
        /// Metodo richiamabile da Helper per conoscere l'inizializzazione del driver e del display
        /// </summary>
        /// <returns></returns>
        public bool IsInizialized()
        {
            // Returns the public field as is; it stays false unless a subclass or caller sets it.
            return Initialized;
        }

        /// <summary>
        /// Metodo MASTER di inizializzazione del Display, funzione da richiamare dall'esterno
        /// </summary>
        /// <returns></returns>
        public bool DisplayInizialize()
        {
            // Only forwards to the subclass; the Initialized field is not set here, so Inizializza
            // must set it for IsInizialized to report success.
            return Inizializza();
        }

        /// <summary>
        /// Metodo per impostare il numero pedana
        /// </summary>
        /// <param name="num"></param>
        public void SetupDisplay(int num)
        {
            // NumPedana is static, so setting it here changes the platform for every display
            // instance, not only this one; OnSetupPedana runs afterwards so the subclass sees the
            // new value.
            NumPedana = num;
            OnSetupPedana();
        }

        /// <summary>
        /// Metodo richiamabile da esterno per intercettare il rendering della pedana
        /// </summary>
        public Bitmap ScreenShot()
        {
            // Delegates to the subclass; whether the returned Bitmap is a new object the caller
            // must dispose depends on GetScreenShot.
            return GetScreenShot();
        }

        /// <summary>
        /// Inizializza l'istanza di esame
        /// </summary>
        /// <param name="es"></param>
        public void SetupEsame(IEsame es)
        {
            // Stores the reference only; nothing is redrawn until the next StampaPesata or
            // ScreenRefresh.
            IstanzaEsame = es;
        }

        /// <summary>
        /// Funzione di inizializzazione
        /// </summary>
        /// <returns></returns>
        public abstract bool Inizializza();

        /// <summary>
        /// Funzione di chiusura del daemon se possibile
        /// </summary>
        public abstract void DisplayClose();

        /// <summary>
        /// Metodo da richiamare con la pesata da stampare
        /// </summary>
        public abstract void StampaPesata(IPesata p);

        /// <summary>
        /// Stampa a schermo del display scelto, da richiamare in fase di aggiornamento
        /// </summary>
        public abstract void ScreenRefresh();

        /// <summary>
        /// Funzione da implementare per la generazione dello screenshot da salvare su file
        /// </summary>
        /// <returns></returns>
        public abstract Bitmap GetScreenShot();

        /// <summary>
        /// Metodo da reimplementare in fase di Setup della Pedana
        /// </summary>
        protected abstract void OnSetupPedana();
    }
}
