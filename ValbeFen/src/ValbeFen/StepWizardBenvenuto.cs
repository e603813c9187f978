/*
 * Runs a first-run welcome wizard inside a single FormGenericStep dialog that is rebuilt for each
 * screen. The constructor draws the yes/no welcome screen and shows the dialog modally. Input
 * arrives through the setters, which store text box values, the chosen radio index and the step
 * number. GestisciPasso reads the current Passo and then either redraws the dialog or acts and
 * jumps to another step by calling itself. The steps cover the language choice, an optional first
 * user with password confirmation, and a Bluetooth or serial connection sub-wizard before the
 * dialog closes.
 */
namespace ValbeFen
{
    using ValbeFen.Data;
    using ValbeFen.Entita;
    using ValbeFen.Pedana;
    using ValbeFen.Properties;
    using System;
    using System.Windows.Forms;
    internal class StepWizardBenvenuto : IGenericStep
    {
        private int Passo;
        private string ValoreTextBox1;
        private string ValoreTextBox2;
        private string ValoreTextBox3;
        private int ValoreRadioButton;
        private Form fp;
        /// <summary>
        /// Read at step 2, after FormPrimaEsecuzione closes: when true, user creation is skipped
        /// and the wizard jumps straight to the connection screen (step 5).
        /// </summary>
        public static bool DatiDbPresenti;
        private string NomeUtente;
        private string Password;

        private FormGenericStep FGS;

        // Methods
        public StepWizardBenvenuto(Form f)
        {
            this.Password = "";

            this.NomeUtente = "";

            // Kept as the owner form that is passed to the Bluetooth and serial sub-wizards at
            // step 6.
            this.fp = f;
            this.FGS = new FormGenericStep(this);
            this.FGS.SetTitolo(Lingue.WBenvenuto);
            this.FGS.SetSottoTitolo(Lingue.WBenvenuto_2);
            this.FGS.SetDescrizione(Lingue.WBenvenuto_3);
            this.FGS.SetImmagine(Risorse.lizard);
            this.FGS.SetRB1(Lingue.Si, true);
            this.FGS.SetRB2(Lingue.No, false);
            this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            // ShowDialog blocks, so the constructor returns only after the dialog closes, which
            // happens at step 7 or step 21.
            this.FGS.ShowDialog(f);
        }

        public void GestisciPasso(int passo)
        {
            // A jump stores the new step and then redraws, so every call to GestisciPasso(n)
            // leaves Passo equal to n or to a later step reached from it.
            this.SetPasso(passo);
            this.GestisciPasso();
        }

        public void GestisciPasso()
        {
            // Removes the previous screen's controls before the next screen is drawn.
            this.FGS.Clear();
            if (this.Passo == 1)
            {
                // On the welcome screen, index 2 is the "No" option, which jumps to step 21 and
                // closes the dialog.
                if (this.ValoreRadioButton == 2)
                {
                    this.GestisciPasso(21);
                }
                this.FGS.SetTitolo(Lingue.WBenvenuto);
                this.FGS.SetSottoTitolo(Lingue.WBenvenuto_2);
                this.FGS.SetDescrizione(Lingue.WBenvenuto_4);
                this.FGS.SetImmagine(Risorse.lingua);
                this.FGS.SetRB1(Lingue.Italiano, true);
                this.FGS.SetRB2(Lingue.Inglese, false);
                this.FGS.SetRB3(Lingue.Francese, false);
                this.FGS.SetRB4(Lingue.Tedesco, false);
                this.FGS.SetRB5(Lingue.Spagnolo, false);
                this.FGS.SetRB6(Lingue.Portoghese, false);
                this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            }
            else
            {
                if (this.Passo == 2)
                {
                    // Maps the radio index to a language code, falling back to "IT" for index 1 or
                    // any unlisted value. For example, choosing the fourth option (Tedesco) gives
                    // index 4, which becomes "TE".
                    String lingua = "IT";
                    if (this.ValoreRadioButton == 2)
                    {
                        lingua = "EN";
                    }
                    if (this.ValoreRadioButton == 3)
                    {
                        lingua = "FR";
                    }
                    if (this.ValoreRadioButton == 4)
                    {
                        lingua = "TE";
                    }
                    if (this.ValoreRadioButton == 5)
                    {
                        lingua = "SP";
                    }
                    if (this.ValoreRadioButton == 6)
                    {
                        lingua = "PT";
                    }
                    // The code is saved under the Lingua key before SetupLingua is called.
                    Log.RiscriviValoresuIni("Lingua", lingua);
                    Istanze.SetupLingua();
                    FormPrimaEsecuzione fpe = new FormPrimaEsecuzione();
                    fpe.ShowDialog();
                    if (DatiDbPresenti)
                    {
                        this.GestisciPasso(5);
                    }
                    else
                    {
                        this.GestisciPasso(3);
                    }
                    // The jump has already drawn the next screen, so nothing more is done for step
                    // 2.
                    return;
                }
                if (this.Passo == 3)
                {
                    this.FGS.SetTitolo(Lingue.WBenvenuto);
                    this.FGS.SetSottoTitolo(Lingue.WBenvenuto_2);
                    this.FGS.SetDescrizione(Lingue.WBenvenuto_5);
                    this.FGS.SetImmagine(Risorse.pazienti);
                    this.FGS.SetTextBox1(Lingue.Nome);
                    this.FGS.SetTextBox2(Lingue.Password, true);
                    this.FGS.SetTextBox3(Lingue.RipetiPassword, true);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    return;
                }
                if (this.Passo == 4)
                {
                    // A missing or empty name redraws the blank user form of step 3.
                    if ((this.ValoreTextBox1 == null) || (this.ValoreTextBox1.Length == 0))
                    {
                        this.GestisciPasso(3);
                        return;
                    }
                    // String != compares values, so the check fails only when the two password
                    // entries differ. It also fails when both are null.
                    if (this.ValoreTextBox2 != this.ValoreTextBox3)
                    {
                        this.FGS.SetTitolo(Lingue.WBenvenuto);
                        this.FGS.SetSottoTitolo(Lingue.WBenvenuto_2);
                        this.FGS.SetDescrizione(Lingue.WBenvenuto_6);
                        this.FGS.SetImmagine(Risorse.chiavi_big);
                        // On a mismatch the name is shown as a fixed label, and only the two
                        // password fields are asked for again.
                        this.FGS.SetLabeltB1(Lingue.Nome + ":                    " + this.ValoreTextBox1);
                        this.FGS.SetTextBox2(Lingue.Password, true);
                        this.FGS.SetTextBox3(Lingue.RipetiPassword, true);
                        this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", false);
                        return;
                    }
                    this.GestisciPasso(40);
                }
                if (this.Passo == 40)
                {
                    // The entered name and password become a new Utente, which is passed to
                    // Istanze._DMUtente.Insert. The wizard then moves to the connection screen.
                    this.NomeUtente = this.ValoreTextBox1;
                    this.Password = this.ValoreTextBox2;
                    var u = new Utente();
                    u.Username = NomeUtente;
                    u.Password = Password;
                    // In workgroup mode the data manager adds the user on the workstation.
                    Istanze._DMUtente.Insert(u);
                    this.GestisciPasso(5);
                }
                if (this.Passo == 5)
                {
                    this.FGS.SetTitolo(Lingue.WBenvenuto);
                    this.FGS.SetSottoTitolo(Lingue.WBenvenuto_2);
                    this.FGS.SetDescrizione(Lingue.WBenvenuto_7);
                    this.FGS.SetImmagine(Risorse.BT_On);
                    this.FGS.SetRB1(Lingue.ConnessioneBluetooth, true);
                    this.FGS.SetRB2(Lingue.ConnessioneSeriale, false);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    // The left button offers a skip; step 6 recognises it only when ValoreTextBox1
                    // holds the literal text "Ignora".
                    this.FGS.SetButtonSinistro(Lingue.Ignora);
                }
                else if (this.Passo == 6)
                {
                    // Skipping goes to the confirmation screen of step 20 instead of opening a
                    // connection sub-wizard.
                    if (this.ValoreTextBox1 == "Ignora")
                    {
                        this.GestisciPasso(20);
                    }
                    else
                    {
                        if (this.ValoreRadioButton == 1)
                        {
                            // The Bluetooth wizard opens only when FormLizard.GP is a
                            // GestionePedana. Otherwise no sub-wizard runs, but the flow still
                            // reaches step 7.
                            if (FormLizard.GP is GestionePedana)
                            {
                                new StepWizardBT(this.fp, true, ((GestionePedana)FormLizard.GP));
                            }
                        }
                        else if (this.ValoreRadioButton == 2)
                        {
                            new StepWizardSerial(this.fp, null);
                        }
                        // Each sub-wizard above is created with the owner form, and afterwards
                        // step 7 closes this dialog.
                        this.GestisciPasso(7);
                    }
                    return;
                }
                if (this.Passo == 7)
                {
                    this.FGS.Close();
                    return;
                }
                // This is the screen shown after the connection setup is skipped. It has only a
                // forward button.
                if (this.Passo == 20)
                {
                    this.FGS.SetTitolo(Lingue.WBenvenuto);
                    this.FGS.SetSottoTitolo(Lingue.WBenvenuto_2);
                    this.FGS.SetDescrizione(Lingue.WBenvenuto_8);
                    this.FGS.SetImmagine(Risorse.ok1);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                }
                else if (this.Passo == 21)
                {
                    this.FGS.Close();
                }
            }
        }

        public void SetValoreTB1(string valore)
        {
            this.ValoreTextBox1 = valore;
        }

        public void SetValoreTB2(string valore)
        {
            this.ValoreTextBox2 = valore;
        }

        public void SetValoreTB3(string valore)
        {
            this.ValoreTextBox3 = valore;
        }

        /// <summary>
        /// Moves to the following step without redrawing. For example, going from 1 to 2 means the
        /// next GestisciPasso call saves the language.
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
        /// GestisciPasso compares this index against values starting at 1, matching the order
        /// SetRB1 to SetRB6. On the language screen, 1 is Italiano and 6 is Portoghese.
        /// </summary>
        public void SetRispostaRB(int index)
        {
            this.ValoreRadioButton = index;
        }
    }
}
