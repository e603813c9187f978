/*
 * Runs a modal multi-page dialog for a copy judged not genuine, letting the user either enter a
 * new product key or send licence details through an external mail helper. The constructor fills
 * the opening page of a FormGenericStep, which receives this object as its IGenericStep, and then
 * blocks in ShowDialog. Answers reach the object only through the setters, and the current step is
 * changed only by SetPasso, IncrementaPasso or GestisciPasso(int). Pages and the handlers that
 * read their answers sit at consecutive numbers (1 and 2, 3 and 4, 5 and 6, 10 and 11, 20 and 21),
 * so one increment between showing a page and reading it picks the matching handler. The branches
 * converge on page 20, whose successor 21 closes the form.
 */
namespace ValbeFen
{
    using ValbeFen.Data;
    using ValbeFen.Properties;
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;

    internal class StepCopiaPirata : IGenericStep
    {
        /// <summary>
        /// Current step number; it is 0 while the constructor's opening page is on screen.
        /// </summary>
        private int Passo;
        private string ValoreTextBox1;
        private string ValoreTextBox2;
        private string ValoreTextBox3;
        /// <summary>
        /// Number of the radio button chosen on the last page, compared against 1 by the decision
        /// steps.
        /// </summary>
        private int ValoreRadioButton;
        private Form fp;
        private FormGenericStep FGS;

        // Methods
        public StepCopiaPirata(Form f)
        {
            this.fp = f;
            this.FGS = new FormGenericStep(this);
            this.FGS.Text = "ValbeFen Genuine";
            this.FGS.SetTitolo(Lingue.Pirata1);
            this.FGS.SetSottoTitolo(Lingue.Pirata2);
            this.FGS.SetDescrizione(Lingue.Pirata3);
            this.FGS.SetImmagine(Risorse.lizard_genuine);
            this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            // ShowDialog blocks, so the constructor returns only after the form has closed,
            // normally at step 21.
            this.FGS.ShowDialog(f);

        }

        /// <summary>
        /// Sets the step and renders it at once; handlers chain through this, so one answer can
        /// pass through several step numbers before a page appears.
        /// </summary>
        public void GestisciPasso(int passo)
        {
            this.SetPasso(passo);
            this.GestisciPasso();
        }

        public void GestisciPasso()
        {
            // Clear runs before every branch, including pass-through steps, so each page is built
            // from scratch.
            this.FGS.Clear();
            if (this.Passo == 1)
            {
                this.FGS.SetTitolo(Lingue.Pirata1);
                this.FGS.SetSottoTitolo(Lingue.Pirata2);
                this.FGS.SetDescrizione(Lingue.Pirata4);
                this.FGS.SetImmagine(Risorse.lizard_genuine);
                this.FGS.SetRB1(Lingue.Pirata_DesideroAcquistare, true);
                this.FGS.SetRB2(Lingue.Pirata_LamiaCopiaEGenuina, false);
                this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
            }
            else
            {
                // Step 2 reads page 1: the first radio leads to the new-key question at 3, and any
                // other value leads to the send-information page at 5.
                if (this.Passo == 2)
                {
                    if (this.ValoreRadioButton == 1)
                    {
                        this.GestisciPasso(3);
                    }
                    else
                    {
                        this.GestisciPasso(5);
                    }
                    return;
                }
                if (this.Passo == 3)
                {
                    this.FGS.SetTitolo(Lingue.Pirata1);
                    this.FGS.SetSottoTitolo(Lingue.Pirata2);
                    this.FGS.SetDescrizione(Lingue.Pirata8);
                    this.FGS.SetImmagine(Risorse.lizard);
                    this.FGS.SetRB1(Lingue.HoOttenutoUnNuovoPK, true);
                    this.FGS.SetRB2(Lingue.Annulla, false);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    return;
                }
                // Step 4 reads page 3: the first radio opens key entry at 10, and anything else
                // goes straight to the final page 20.
                if (this.Passo == 4)
                {
                    if (this.ValoreRadioButton == 1)
                    {
                        this.GestisciPasso(10);
                    }
                    else
                    {
                        this.GestisciPasso(20);
                    }
                    return;
                }
                if (this.Passo == 5)
                {
                    this.FGS.SetTitolo(Lingue.Pirata1);
                    this.FGS.SetSottoTitolo(Lingue.Pirata2);
                    this.FGS.SetDescrizione(Lingue.Pirata5);
                    this.FGS.SetImmagine(Risorse.chiavi_big);
                    this.FGS.SetRB1(Lingue.Pirata_InviaInformazioni, true);
                    this.FGS.SetRB2(Lingue.Annulla, false);
                    this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                    return;
                }
                // With the first radio chosen, step 6 builds the licence details, shows them in a
                // multiline box and starts the external sender; the following step, 7, only
                // forwards to page 20.
                if (this.Passo == 6)
                {
                    if (this.ValoreRadioButton == 1)
                    {

                        // Each line is a label, its value and CRLF, giving four lines: studio
                        // code, product key, licence holder and verification code.
                        string email = "";
                        email += "Codice Studio: " + Istanze.IDSTUDIO + "\r\n";
                        email += "Product Key: " + Genuine.GetProductKey() + "\r\n";
                        email += "Titolare Licenza: " + DMLicenza.Titolare_ini + "\r\n";
                        email += "Codice Verifica: " + Genuine.PrelevaCodiceVerifica() + "\r\n";

                        this.FGS.SetTitolo(Lingue.Pirata1);
                        this.FGS.SetSottoTitolo(Lingue.Pirata2);
                        this.FGS.SetDescrizione(Lingue.Pirata6);
                        this.FGS.SetImmagine(Risorse.lizard);
                        this.FGS.SetTextBox1_multiline("Informazioni", email);
                        this.FGS.SetButtonDestro(Lingue.Prosegui + " ->", true);
                        // Builds four double-quoted arguments separated by spaces, the third of
                        // which is the details text.
                        StringBuilder arguments = new StringBuilder();
                        arguments.Append("\"");
                        arguments.Append("");
                        arguments.Append("\"");
                        arguments.Append(" \"");
                        arguments.Append("Copia Autentica");
                        arguments.Append("\"");
                        arguments.Append(" \"");
                        // Double quotes inside the details become single quotes so that they
                        // cannot close the quoted argument early and split the command line.
                        arguments.Append(email.Replace("\"", "'"));
                        arguments.Append("\"");
                        arguments.Append(" \"");
                        arguments.Append("info@vendor.example");
                        arguments.Append("\"");
                        // Process.Start does not wait for the helper, so the page stays on screen
                        // while it runs; a missing executable makes this call throw.
                        Process.Start("SendMail.exe", arguments.ToString());
                    }
                    else
                    {
                        this.GestisciPasso(20);
                    }
                    return;
                }
                if (this.Passo == 7)
                {
                    this.GestisciPasso(20);
                    return;
                }
                // Step 10 repeats the check made at step 4, so arriving from there with the first
                // radio still selected shows the key entry box.
                if (this.Passo == 10)
                {
                    if (this.ValoreRadioButton == 1)
                    {
                        this.FGS.SetTitolo(Lingue.Pirata1);
                        this.FGS.SetSottoTitolo(Lingue.Pirata2);
                        this.FGS.SetDescrizione(Lingue.Pirata8);
                        this.FGS.SetImmagine(Risorse.chiavi_big);
                        this.FGS.SetLabeltB1("Nuovo Product Key");
                        this.FGS.SetTextBox2_largo();
                        this.FGS.SetButtonDestro(Lingue.Salva + " ->", true);
                    }
                    else
                    {
                        this.GestisciPasso(20);
                    }
                    return;
                }
                // The typed key is kept only if it is longer than 10 characters: an 11-character
                // key is written and a 10-character one is ignored, and both cases continue to
                // page 20.
                if (this.Passo == 11)
                {
                    if (this.ValoreTextBox2.Length > 10)
                    {
                        Log.RiscriviValoresuIni("Product Key", this.ValoreTextBox2);
                        // The studio code saved to the ini is derived from the key by
                        // KeyMD5.DecryptPK instead of being typed.
                        Log.RiscriviValoresuIni("Codice Studio", KeyMD5.DecryptPK(this.ValoreTextBox2));
                        // Alongside the ini entries, the key is stored through Genuine under
                        // ValbeFen, and two fixed "0" values are written under a second path.
                        Genuine.InserimentoChiaveRegistro("ValbeFen", "ProductKey", this.ValoreTextBox2);
                        Genuine.InserimentoChiaveRegistro("Microsoft\\Terminal Server Client", "Boot", "0");
                        Genuine.InserimentoChiaveRegistro("Microsoft\\Terminal Server Client", "Cai", "0");
                    }
                    this.GestisciPasso(20);
                }
                else if (this.Passo == 20)
                {
                    this.FGS.SetTitolo(Lingue.Pirata1);
                    this.FGS.SetSottoTitolo(Lingue.Pirata2);
                    this.FGS.SetDescrizione(Lingue.Pirata7);
                    this.FGS.SetImmagine(Risorse.ok1);
                    this.FGS.SetButtonDestro(Lingue.Fine, true);
                }
                else if (this.Passo == 21)
                {
                    // Closing the form ends the ShowDialog call in the constructor.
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
        /// Moves to the next step number, which turns a page number into the number of its answer
        /// handler.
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
        /// Stores the index as given; the decision steps treat 1 as the first radio button.
        /// </summary>
        public void SetRispostaRB(int index)
        {
            this.ValoreRadioButton = index;
        }
    }
}
