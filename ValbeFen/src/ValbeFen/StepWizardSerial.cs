/*
 * Guides the user through choosing a serial port for the platform, saving the choice to the ini
 * "COM" entry and to PortaCOM.PortaCom. The constructor disconnects any hardware held by the given
 * GestionePedana, shows the opening page and blocks in a modal FormGenericStep. Each call to
 * GestisciPasso re-scans the serial ports and then dispatches on the step number, either building
 * a page or jumping to another step. Pages and their answer handlers sit at consecutive numbers
 * (1/2, 6/7, 8/9, 10/11, 20/21), and the branches converge on page 20, whose successor closes the
 * form.
 */
namespace ValbeFen
{
    using ValbeFen.Pedana;
    using ValbeFen.Properties;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class StepWizardSerial : IGenericStep
    {
        private int Passo;
        private string ValoreTextBox;
        private int ValoreRadioButton;
        private FormGenericStep FGS;
        public StepWizardSerial(Form f, GestionePedana GP)
        {

            if (GP != null)
            {
                GP.DisconnettiHardware();
            }
            this.FGS = new FormGenericStep(this);
            this.FGS.SetTitolo(Lingue.WSerial_1);
            this.FGS.SetSottoTitolo(Lingue.WSerial_2);
            this.FGS.SetDescrizione(Lingue.WSerial_3);
            this.FGS.SetImmagine(Risorse.serial_off);
            this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            // ShowDialog blocks until step 21 closes the form.
            this.FGS.ShowDialog(f);

        }

        /// <summary>
        /// Sets the step and renders it at once, so handlers can chain to another page without user
        /// input.
        /// </summary>
        public void GestisciPasso(int passo)
        {
            this.SetPasso(passo);
            this.GestisciPasso();
        }

        public void GestisciPasso()
        {
            this.FGS.Clear();
            // The scan runs on every step, including step 11, which indexes into this fresh list;
            // the radio index chosen on page 10 matches the right port only if the scan returns
            // the ports in the same order.
            List<String> porte = ComunicaBT.TrovaPortaCOMSeriale();
            if (this.Passo == 1)
            {

                // Several ports lead to the list page at 10, none leads to the not-found page at
                // 6, and a single port is used directly.
                if (porte.Count > 1)
                {
                    this.GestisciPasso(10);
                }


                else
                {
                    if (porte.Count == 0)
                    {
                        this.GestisciPasso(6);
                    }
                    else
                    {
                        // A single found port is saved before the user answers; choosing manual
                        // entry afterwards overwrites it only if a valid number is typed.
                        Log.RiscriviValoresuIni("COM", porte[0]);
                        PortaCOM.PortaCom = porte[0];
                        this.FGS.SetTitolo(Lingue.WSerial_1);
                        this.FGS.SetSottoTitolo(Lingue.WSerial_4);
                        this.FGS.SetDescrizione(string.Format(Lingue.WSerial_5, porte[0]));
                        this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                        this.FGS.SetRB1(Lingue.WBT_6, true);
                        this.FGS.SetRB2(Lingue.WBT_14, false);
                        this.FGS.SetImmagine(Risorse.serial_on);
                    }
                }
            }
            else if (this.Passo == 2)
            {
                // Radio 1 keeps the port already saved at step 1 and finishes; any other choice
                // goes to manual entry.
                if (this.ValoreRadioButton == 1)
                {
                    this.GestisciPasso(20);
                }
                else
                {
                    this.GestisciPasso(8);
                }
            }
            else if (this.Passo == 6)
            {
                this.FGS.SetTitolo(Lingue.WSerial_1);
                this.FGS.SetSottoTitolo(Lingue.WBT_11);
                this.FGS.SetDescrizione(Lingue.WSerial_12);
                this.FGS.SetImmagine(Risorse.serial_off);
                // Neither option starts checked; step 7 sends radio 1 to manual entry and every
                // other value to the final page without setting a port.
                this.FGS.SetRB1(Lingue.WBT_14, false);
                this.FGS.SetRB2(Lingue.Nonimpostare, false);
                this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            }
            else if (this.Passo == 7)
            {
                if (this.ValoreRadioButton == 1)
                {
                    this.GestisciPasso(8);
                }
                else
                {
                    this.GestisciPasso(20);
                }
            }
            else if (this.Passo == 8)
            {
                this.FGS.SetTitolo(Lingue.WSerial_1);
                this.FGS.SetSottoTitolo(Lingue.ImpostazioneManuale);
                this.FGS.SetDescrizione(Lingue.WSerial_15);
                this.FGS.SetTextBox1(Lingue.WBT_16);
                this.FGS.SetImmagine(Risorse.info_big);
                this.FGS.SetButtonDestro(Lingue.ImpostaManualmente, true);
                this.FGS.SetButtonSinistro(Lingue.Annulla);
            }
            else if (this.Passo == 9)
            {
                // Only a one- or two-character number is saved, and a radio value of 99 skips
                // saving; for example "5" becomes "COM5". Unlike the Bluetooth wizard, this goes
                // straight to the final page with no confirmation step.
                if (((this.ValoreRadioButton != 99) && (this.ValoreTextBox.Length > 0)) && (this.ValoreTextBox.Length < 3))
                {
                    Log.RiscriviValoresuIni("COM", "COM" + this.ValoreTextBox);
                    PortaCOM.PortaCom = "COM" + this.ValoreTextBox;
                }
                this.GestisciPasso(20);
            }
            else if (this.Passo == 10)
            {
                this.FGS.SetTitolo(Lingue.WSerial_1);
                this.FGS.SetSottoTitolo(Lingue.WBT_17);
                this.FGS.SetDescrizione(Lingue.WSerial_18);
                int cont = 0;
                // Only the first five ports get radio buttons; any further ports are not offered,
                // and RB6 always means manual entry.
                foreach (String v in porte)
                {
                    if (cont == 0)
                    {
                        this.FGS.SetRB1(String.Format("{1} {0}", v, Lingue.Utilizza), true);
                    }
                    if (cont == 1)
                    {
                        this.FGS.SetRB2(String.Format("{1} {0}", v, Lingue.Utilizza), false);
                    }
                    if (cont == 2)
                    {
                        this.FGS.SetRB3(String.Format("{1} {0}", v, Lingue.Utilizza), false);
                    }
                    if (cont == 3)
                    {
                        this.FGS.SetRB4(String.Format("{1} {0}", v, Lingue.Utilizza), false);
                    }
                    if (cont == 4)
                    {
                        this.FGS.SetRB5(String.Format("{1} {0}", v, Lingue.Utilizza), false);
                    }
                    cont++;
                }
                this.FGS.SetRB6(Lingue.ImpostaManualmente, false);
                this.FGS.SetImmagine(Risorse.serial_err);
                this.FGS.SetButtonDestro(Lingue.Confermalaselezione, true);
            }
            else if (this.Passo == 11)
            {
                // Radio numbers 1 to 5 become zero-based indexes into porte, so RB2 selects
                // porte[1]; 6 stays as is and opens manual entry.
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
                    // The chosen name is written to the ini and made the active port.
                    Log.RiscriviValoresuIni("COM", porte[this.ValoreRadioButton]);
                    PortaCOM.PortaCom = porte[this.ValoreRadioButton];
                    this.GestisciPasso(20);
                }
            }
            else if (this.Passo == 20)
            {
                this.FGS.SetTitolo(Lingue.WSerial_1);
                this.FGS.SetSottoTitolo(Lingue.WBT_9);
                this.FGS.SetDescrizione(Lingue.WBT_10);
                this.FGS.SetImmagine(Risorse.ok);
                this.FGS.SetButtonDestro(Lingue.Fine, true);
            }
            else if (this.Passo == 21)
            {
                this.FGS.Close();
            }
        }

        public void SetValoreTB1(string valore)
        {
            this.ValoreTextBox = valore;
        }

        /// <summary>
        /// Only the first text box is used here, so the other two text values are discarded.
        /// </summary>
        public void SetValoreTB2(string valore)
        {
        }

        public void SetValoreTB3(string valore)
        {
        }

        /// <summary>
        /// Moves a page number to the number of its answer handler.
        /// </summary>
        public void IncrementaPasso()
        {
            this.Passo++;
        }

        public void SetPasso(int passo)
        {
            this.Passo = passo;
        }

        public void SetRispostaRB(int index)
        {
            this.ValoreRadioButton = index;
        }
    }
}
