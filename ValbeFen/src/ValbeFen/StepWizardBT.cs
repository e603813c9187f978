/*
 * Guides the user through choosing the COM port of a Bluetooth platform device, with an optional
 * self-diagnosis pass first. The constructor disconnects any hardware held by the GestionePedana
 * it receives, shows the opening page and blocks in a modal FormGenericStep. All later work goes
 * through GestisciPasso, which reads the step number and the stored radio or text answer and
 * either builds a page or jumps to another step. Port discovery fills the shared
 * PortaCOM.listaPorteCom, and a choice is saved both to the ini "COM" entry and to the active port
 * (PortaCOM.PortaCom or ComunicaBT.ImpostaComAttiva). Pages and their answer handlers sit at
 * consecutive numbers (1/2, 6/7, 8/9, 10/11, 15/16, 20/21, 30/31).
 */
namespace ValbeFen
{
    using ValbeFen.Entita;
    using ValbeFen.Pedana;
    using ValbeFen.Properties;
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal class StepWizardBT : IGenericStep
    {
        private int Passo;
        private string ValoreTextBox;
        private int ValoreRadioButton;
        /// <summary>
        /// Public flag that makes step 1 detour to the diagnosis pages; steps 31 and 32 clear it,
        /// so the next visit to step 1 scans for ports.
        /// </summary>
        public bool EseguiAutodiagnosi;
        private FormGenericStep FGS;
        /// <summary>
        /// May be null; only the constructor's disconnect and the diagnosis form use it.
        /// </summary>
        private GestionePedana GP;

        // Methods
        public StepWizardBT(Form f, bool autodiagnosi, GestionePedana _GP)
        {
            this.EseguiAutodiagnosi = autodiagnosi;
            this.GP = _GP;
            // Disconnecting before the wizard starts means the port is released while the user
            // tests or changes settings.
            if (this.GP != null)
            {
                this.GP.DisconnettiHardware();
            }
            this.FGS = new FormGenericStep(this);
            this.FGS.SetTitolo(Lingue.WBT_1);
            this.FGS.SetSottoTitolo(Lingue.WBT_2);
            this.FGS.SetDescrizione(Lingue.WBT_3);
            this.FGS.SetImmagine(Risorse.BT_Off);
            this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            // ShowDialog blocks until step 21 closes the form, so the constructor returns only
            // when the wizard is finished.
            this.FGS.ShowDialog(f);
        }

        /// <summary>
        /// Sets the step and renders it immediately; this lets handlers skip pages without waiting
        /// for user input.
        /// </summary>
        public void GestisciPasso(int passo)
        {
            this.SetPasso(passo);
            this.GestisciPasso();
        }

        public void GestisciPasso()
        {
            this.FGS.Clear();
            if (this.Passo == 1)
            {
                // In diagnosis mode step 1 shows page 30 instead of scanning; page 30 leads to 31,
                // which runs the diagnosis.
                if (this.EseguiAutodiagnosi)
                {
                    this.GestisciPasso(30);
                }
                else
                {
                    // The scan's results are read back from PortaCOM.listaPorteCom, so the
                    // branching below depends on that shared list having just been refreshed.
                    ComunicaBT.TrovaPortaCOMPedana();
                    // More than one device leads to the list page at 10, none leads to the
                    // not-found page at 6, and exactly one is described on this page using its
                    // Nome and Sistema.
                    if (PortaCOM.listaPorteCom.Count > 1)
                    {
                        this.GestisciPasso(10);
                    }
                    else
                    {
                        if (PortaCOM.listaPorteCom.Count == 0)
                        {
                            this.GestisciPasso(6);
                        }
                        else
                        {
                            this.FGS.SetTitolo(Lingue.WBT_1);
                            this.FGS.SetSottoTitolo(Lingue.WBT_4);
                            this.FGS.SetDescrizione(String.Format(Lingue.WBT_5, new object[] { PortaCOM.listaPorteCom[0].Nome, PortaCOM.listaPorteCom[0].Sistema }));
                            this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                            this.FGS.SetRB1(Lingue.WBT_6, true);
                            this.FGS.SetRB2(Lingue.WBT_7, false);
                            this.FGS.SetImmagine(Risorse.BT_On);
                        }
                    }
                }
            }
            else if (this.Passo == 2)
            {
                // Choosing the first radio stores "AUTO" rather than a port name and finishes; any
                // other choice shows a second page whose default is the found device.
                if (this.ValoreRadioButton == 1)
                {
                    Log.RiscriviValoresuIni("COM", "AUTO");
                    this.GestisciPasso(20);
                }
                else
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_8);
                    this.FGS.SetDescrizione(Lingue.WBT_9);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    this.FGS.SetRB1(Lingue.ImpostaManualmente, false);
                    this.FGS.SetRB2(Lingue.UtilizzaDispositivotrovato, true);
                    this.FGS.SetImmagine(Risorse.BT_On);
                }
            }
            else
            {
                if (this.Passo == 3)
                {
                    // Step 3 reads that page: radio 2 ("use found device") finishes without
                    // writing anything, and radio 1 goes to manual entry at 8.
                    if (this.ValoreRadioButton == 2)
                    {
                        this.GestisciPasso(20);
                    }
                    else
                    {
                        this.GestisciPasso(8);
                    }
                    return;
                }
                if (this.Passo == 6)
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_11);
                    this.FGS.SetDescrizione(Lingue.WBT_12);
                    this.FGS.SetImmagine(Risorse.BT_Err);
                    this.FGS.SetRB1(Lingue.WBT_13, true);
                    this.FGS.SetRB2(Lingue.WBT_14, false);
                    this.FGS.SetRB3(Lingue.Nonimpostare, false);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    return;
                }
                // Step 7 reads the not-found page: 1 opens the Windows Bluetooth control panel
                // (bthprops.cpl) and finishes, 2 goes to manual entry, and 3 finishes without
                // setting a port.
                if (this.Passo == 7)
                {
                    if (this.ValoreRadioButton == 1)
                    {
                        Process process = new Process();
                        process.EnableRaisingEvents = false;
                        process.StartInfo.FileName = "bthprops.cpl";
                        process.Start();
                        this.GestisciPasso(20);
                    }
                    else if (this.ValoreRadioButton == 2)
                    {
                        this.GestisciPasso(8);
                    }
                    else if (this.ValoreRadioButton == 3)
                    {
                        this.GestisciPasso(20);
                    }
                    return;
                }
                if (this.Passo == 8)
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.ImpostazioneManuale);
                    this.FGS.SetDescrizione(Lingue.WBT_15);
                    this.FGS.SetTextBox1(Lingue.WBT_16);
                    this.FGS.SetImmagine(Risorse.info_big);
                    this.FGS.SetButtonDestro(Lingue.ImpostaManualmente, true);
                    this.FGS.SetButtonSinistro(Lingue.Annulla);
                    return;
                }
                if (this.Passo == 9)
                {
                    // The typed value must be a port number of one or two characters, and a radio
                    // value of 99 skips saving; for example "3" becomes "COM3", while "" or "123"
                    // saves nothing.
                    if (((this.ValoreRadioButton != 99) && (this.ValoreTextBox != null)) && ((this.ValoreTextBox.Length > 0) && (this.ValoreTextBox.Length < 3)))
                    {
                        Log.RiscriviValoresuIni("COM", "COM" + this.ValoreTextBox);
                        PortaCOM.PortaCom = "COM" + this.ValoreTextBox;
                    }
                    // Manual entry always continues to the confirmation page 15, even when nothing
                    // was saved.
                    this.GestisciPasso(15);
                    return;
                }
                if (this.Passo == 10)
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_17);
                    this.FGS.SetDescrizione(Lingue.WBT_18);
                    // Only the first five ports get radio buttons (RB1 to RB5); later entries in
                    // the list are not offered, and RB6 is always manual entry.
                    int cont = 0;
                    foreach (var v in PortaCOM.listaPorteCom)
                    {
                        if (cont == 0)
                        {
                            // The label reads as the localized "use" text, then Sistema, then Nome
                            // in square brackets.
                            this.FGS.SetRB1(String.Format("{2} {0} [{1}]", new object[] { v.Sistema, v.Nome, Lingue.Utilizza }), true);
                        }
                        if (cont == 1)
                        {
                            this.FGS.SetRB2(String.Format("{2} {0} [{1}]", new object[] { v.Sistema, v.Nome, Lingue.Utilizza }), false);
                        }
                        if (cont == 2)
                        {
                            this.FGS.SetRB3(String.Format("{2} {0} [{1}]", new object[] { v.Sistema, v.Nome, Lingue.Utilizza }), false);
                        }
                        if (cont == 3)
                        {
                            this.FGS.SetRB4(String.Format("{2} {0} [{1}]", new object[] { v.Sistema, v.Nome, Lingue.Utilizza }), false);
                        }
                        if (cont == 4)
                        {
                            this.FGS.SetRB5(String.Format("{2} {0} [{1}]", new object[] { v.Sistema, v.Nome, Lingue.Utilizza }), false);
                        }
                        cont++;
                    }
                    this.FGS.SetRB6(Lingue.ImpostaManualmente, false);
                    this.FGS.SetImmagine(Risorse.COM_err);
                    this.FGS.SetButtonDestro(Lingue.Confermalaselezione, true);
                }
                else if (this.Passo == 11)
                {
                    // Radio numbers 1 to 5 are shifted to the zero-based list index, so choosing
                    // RB3 selects listaPorteCom[2]; 6 is left unchanged and means manual entry.
                    if ((this.ValoreRadioButton > 0) && (this.ValoreRadioButton != 6))
                    {
                        this.ValoreRadioButton--;
                    }
                    if (this.ValoreRadioButton == 6)
                    {
                        this.GestisciPasso(8);
                    }
                    else
                    {
                        // The chosen port is made active and then written to the ini by a separate
                        // call.
                        ComunicaBT.ImpostaComAttiva(this.ValoreRadioButton);
                        ComunicaBT.ScriviComSuIni();
                        this.GestisciPasso(15);
                    }
                }
                else if (this.Passo == 15)
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_19);
                    this.FGS.SetDescrizione(Lingue.WBT_20);
                    this.FGS.SetImmagine(Risorse.PEDANA_OK);
                    this.FGS.SetRB1(Lingue.UtilizzaImpostazionisettate, true);
                    this.FGS.SetRB2(Lingue.WBT_21, false);
                    this.FGS.SetButtonDestro(Lingue.Conferma, true);
                }
                else if (this.Passo == 16)
                {
                    // Radio 2 on the confirmation page replaces the stored port with "AUTO"; radio
                    // 1 keeps what was just saved.
                    if (this.ValoreRadioButton == 2)
                    {
                        Log.RiscriviValoresuIni("COM", "AUTO");
                    }
                    this.GestisciPasso(20);
                }
                else if (this.Passo == 20)
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_9);
                    this.FGS.SetDescrizione(Lingue.WBT_10);
                    this.FGS.SetImmagine(Risorse.ok);
                    this.FGS.SetButtonDestro(Lingue.Fine, true);
                }
                else if (this.Passo == 21)
                {
                    this.FGS.Close();
                }
                else if (this.Passo == 30)
                {
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_30);
                    this.FGS.SetDescrizione(Lingue.WBT_31);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    this.FGS.SetImmagine(Risorse.pairing);
                }
                else if (this.Passo == 31)
                {
                    // The diagnosis form is modal, so the page below is built only after it
                    // closes; the flag is cleared so that step 32 can return to normal scanning.
                    FormAutodiagnosi f = new FormAutodiagnosi(this.GP, true);
                    f.ShowDialog();
                    this.EseguiAutodiagnosi = false;
                    this.FGS.SetTitolo(Lingue.WBT_1);
                    this.FGS.SetSottoTitolo(Lingue.WBT_30);
                    this.FGS.SetDescrizione(Lingue.WBT_32);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    this.FGS.SetImmagine(Risorse.BT_On);
                }
                else if (this.Passo == 32)
                {
                    // Returns to step 1 with the flag off, so the port scan runs after the
                    // diagnosis.
                    this.EseguiAutodiagnosi = false;
                    this.GestisciPasso(1);
                }
            }
        }

        public void SetValoreTB1(string valore)
        {
            this.ValoreTextBox = valore;
        }

        /// <summary>
        /// The wizard reads only the first text box, so the second and third text values are
        /// discarded.
        /// </summary>
        public void SetValoreTB2(string valore)
        {
        }

        public void SetValoreTB3(string valore)
        {
        }

        /// <summary>
        /// Moves from a page number to the number of its answer handler.
        /// </summary>
        public void IncrementaPasso()
        {
            this.Passo++;
        }

        public void SetPasso(int passo)
        {
            this.Passo = passo;
        }

        /// <summary>
        /// Stores the 1-based radio index that the handlers compare against.
        /// </summary>
        public void SetRispostaRB(int index)
        {
            this.ValoreRadioButton = index;
        }
    }
}
