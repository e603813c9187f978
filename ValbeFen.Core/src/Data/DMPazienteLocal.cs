/*
 * Maps patient records to and from the "Pazienti" table through the generic base data manager, and
 * exposes lookups, searches, counts, partial updates and full insert, update and delete. Each
 * query builds DbParameter objects whose names are column names, whose values are already in
 * storage form, and whose order lines up with any operator array passed with them. Surnames are
 * lowercased on the way in so searches match regardless of case, while the typed surname goes into
 * CognomeVisualizzato, which Parse reads back into the entity's Cognome. Dates travel as DateTime
 * ticks in Int64 columns, photos as JPEG bytes, and the flag word as a signed 32-bit integer. Most
 * readers take an IDUTENTE and optionally a Canale, where a negative Canale means no channel
 * filter.
 */
using System;
using System.Collections.Generic;

namespace ValbeFen.Data
{
    #region DMPaziente
    /// <summary>
    /// Data manager Pazienti
    /// </summary>
    public class DMPazienteLocal : DM<ValbeFen.Entita.Paziente>
    {
		#region Membri strutturali
        /// <summary>
        /// Shared handle to the most recently constructed instance; both constructors overwrite it,
        /// so creating a second manager redirects every caller that goes through this field.
        /// </summary>
        public static DMPazienteLocal DM;
        /// <summary>
        /// Costruttore
        /// </summary>
        public DMPazienteLocal() : base( "Pazienti")
        {
            // Publishes this instance through the static DM field as soon as the base class has
            // been set up for the "Pazienti" table.
            DM = this;
        }
        /// <summary>
        /// Costruttore para
        /// </summary>
        /// <param name="IsExternDB"></param>
        public DMPazienteLocal(bool IsExternDB) : base("Pazienti",IsExternDB)
        {
            // Same registration as the parameterless constructor; the IsExternDB flag is only
            // forwarded to the base class, and the last instance built still wins the static
            // field.
            DM = this;
        }
        /// <summary>
        /// Funzione per formattare il cognome da salvare sul db: tutto minuscolo.
        /// Uso la forma di lowercase per cercare i cognomi indiscriminatamente.
        /// </summary>
        /// <param name="cognome"></param>
        /// <returns>Ritorna il cognome in minuscolo</returns>
        public string FiltraCognomeToDb(string cognome)
        {
            // A null surname becomes an empty string rather than a null parameter value, so
            // inserts and searches never bind null for Cognome.
            if (cognome == null) return string.Empty;
            // Lowercasing uses the current culture; for example "Rossi" and "ROSSI" both become
            // "rossi", which is what the search methods compare against.
            return cognome.ToLower();
        }
        /// <summary>
        /// Capitalizza il cognome rendendo maiuscola la prima lettera e lasciando invariato il resto
        /// </summary>
        /// <param name="cognome"></param>
        /// <returns></returns>
        public string FiltraCognomeFromDb(string cognome)
        {
            // Null and empty input both yield an empty string, so callers never receive null back.
            if (cognome == null) return string.Empty;
            if (cognome.Length == 0) return string.Empty;
            // A one-character surname has no remainder for Substring, so it is simply uppercased:
            // "r" becomes "R".
            if (cognome.Length == 1) return cognome.ToUpper();
            // Only the first character changes; "rossi" becomes "Rossi" and "de luca" becomes "De
            // luca", because the rest of the string is kept as it is.
            return cognome[0].ToString().ToUpper() + cognome.Substring(1);
        }
        #endregion
        #region Legenda e comandi
        //ATTENZIONE!!!
        // I nomi dei parametri DEVE corrispondere esattamente ai nomi delle colonne del db.
        // Questo vincolo permette praticità nei metodi Insert e Update.


        #region Modifiche pendenti
        #endregion
        #region Leggendo
        #endregion
        #region Ultimi utimi metodi da verificare e modificare
        /// <summary>
        /// Legge l'ultimo paziente inserito in B.d.d.,
        /// puo' tornare nullo se non ci sono pazienti,
        /// leggendo l'ultima riga inserita!
        /// </summary>
        /// <returns></returns>
        public ValbeFen.Entita.Paziente LeggiUltimoPaziente()
        {
            // Asks the base select for the row with the highest IDPAZIENTE, passing 0 and 1 along
            // with the descending order; ExecuteSelect1 reduces the resulting list to one patient,
            // or null on an empty table.
            return this.ExecuteSelect1(ExecuteSelect("IDPAZIENTE DESC", 0, 1));
        }
        public ValbeFen.Entita.Paziente LeggiUltimoPaziente(int IDUTENTE)
        {
            // Same last-row lookup restricted to one IDUTENTE, so the result is that user's most
            // recently inserted patient rather than the newest in the whole table.
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            return this.ExecuteSelect1(this.ExecuteSelect("IDPAZIENTE DESC", 0, 1, paramIDUtente));
        }
        /// <summary>
        /// Ricerca il primo record coincidente con le informazioni cognome nome e data nascita,
        /// Ritorna null se non trova nulla.
        /// Ritorna il primo record se e' ripetuto
        /// </summary>
        /// <param name="cognome"></param>
        /// <param name="nome"></param>
        /// <param name="DataNascita"></param>
        /// <returns></returns>
        public ValbeFen.Entita.Paziente LeggiCognomeNome(int IDUTENTE, string cognome, string nome, DateTime DataNascita)
        {
            System.Data.Common.DbParameter p1 = newParameter("IDUTENTE", System.Data.DbType.Int32); p1.Value = IDUTENTE;
            // The surname is lowercased with FiltraCognomeToDb because that is the form the
            // Cognome column holds; Nome on the next line is passed unchanged, so its case must
            // match exactly.
            System.Data.Common.DbParameter p2 = newParameter("Cognome", System.Data.DbType.String); p2.Value = this.FiltraCognomeToDb(cognome);
            System.Data.Common.DbParameter p3 = newParameter("Nome", System.Data.DbType.String); p3.Value = nome;
            // Birth date is compared as raw ticks, so the time part counts too: a DataNascita
            // carrying 10:30 will not match a stored value saved at midnight of the same day.
            System.Data.Common.DbParameter p4 = newParameter("DataNascita", System.Data.DbType.Int64); p4.Value = DataNascita.Ticks;
            // An empty ordering string is passed, so when several rows match, which of them comes
            // back first depends on the database's own order.
            return this.ExecuteSelect1(this.ExecuteSelect("", 0, 1, p1, p2, p3, p4)); /*Restituisce unico record*/
        }

        /// <summary>
        /// Ritorna tutti i paziente il cui cognome inizia con la stringa in input
        /// </summary>
        /// <param name="cognome"></param>
        /// <returns></returns>
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(string cognome)
        {
            // Appending "%" turns the SQL LIKE into a prefix match: input "Ros" becomes "ros%",
            // matching "rossi" and "rosati". An empty or null input becomes "%", which matches
            // every surname.
            System.Data.Common.DbParameter parCognome = newParameter("Cognome", System.Data.DbType.String); parCognome.Value = this.FiltraCognomeToDb(cognome) + "%";
            // The single operator "LIKE" is applied to the one parameter, and results are ordered
            // by surname then first name.
            return ExecuteSelect("Cognome,Nome", "LIKE", parCognome);
        }
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognome)
        {
            // Here the same single "LIKE" operator is handed in with two parameters, IDUTENTE and
            // Cognome; how the base class applies it to each is decided there.
            System.Data.Common.DbParameter p1 = newParameter("IDUTENTE", System.Data.DbType.Int32); p1.Value = IDUTENTE;
            System.Data.Common.DbParameter p2 = newParameter("Cognome", System.Data.DbType.String); p2.Value = this.FiltraCognomeToDb(cognome) + "%";
            return ExecuteSelect("Cognome,Nome", "LIKE", p1, p2);
        }
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognome, int Canale)
        {
            System.Data.Common.DbParameter p1 = newParameter("IDUTENTE", System.Data.DbType.Int32); p1.Value = IDUTENTE;
            System.Data.Common.DbParameter p2 = newParameter("Cognome", System.Data.DbType.String); p2.Value = this.FiltraCognomeToDb(cognome) + "%";
            // Canale works as an optional filter: 0 or any positive value adds a channel
            // condition, while a negative value such as -1 drops it and falls back to the
            // two-parameter query.
            if (Canale >= 0)
            {
                // The Canale parameter is created through base.newParameter, the same factory the
                // other parameters use.
                System.Data.Common.DbParameter pCanale = base.newParameter("Canale", System.Data.DbType.Int32); pCanale.Value = Canale;
                return ExecuteSelect("Cognome,Nome", "LIKE", p1, p2, pCanale);
            }
            else
            {
                return ExecuteSelect("Cognome,Nome", "LIKE", p1, p2);
            }
        }
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognome, int Canale, List<int> ListaPazientiIN)
        {
            // With no ID list the call is delegated to the simpler overloads, choosing the
            // channel-filtered one only when Canale is 0 or more.
            if (ListaPazientiIN == null)
            {
                if (Canale >= 0)
                {
                    // The surname is lowercased here and lowercased again inside the called
                    // overload; that is harmless because lowercasing an already lowercase string
                    // leaves it unchanged.
                    return LeggiCercaCognome(IDUTENTE, this.FiltraCognomeToDb(cognome), Canale);
                }
                else
                {
                    return LeggiCercaCognome(IDUTENTE, this.FiltraCognomeToDb(cognome));
                }
            }
            System.Data.Common.DbParameter p1 = newParameter("IDUTENTE", System.Data.DbType.Int32); p1.Value = IDUTENTE;
            System.Data.Common.DbParameter p2 = newParameter("Cognome", System.Data.DbType.String); p2.Value = this.FiltraCognomeToDb(cognome) + "%";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Builds a comma-separated list of patient IDs with no trailing comma: [3, 7, 12]
            // becomes "3,7,12", and an empty list yields an empty string.
            for (int i = 0; i < ListaPazientiIN.Count; i++)
            {
                sb.Append(ListaPazientiIN[i]);
                if (i < ListaPazientiIN.Count - 1) sb.Append(",");
            }
            // The joined ID string is stored in an Int32-typed parameter; it is meant for the "IN"
            // operator in the arrays below.
            System.Data.Common.DbParameter p3 = newParameter("IDPAZIENTE", System.Data.DbType.Int32); p3.Value = sb.ToString();
            if (Canale >= 0)
            {
                // Operators pair with parameters by position: IDUTENTE "=", Cognome "LIKE", Canale
                // "=", IDPAZIENTE "IN". Reordering either the array or the argument list breaks
                // that pairing.
                string[] operatori = { "=", "LIKE", "=", "IN" };
                System.Data.Common.DbParameter pCanale = base.newParameter("Canale", System.Data.DbType.Int32); pCanale.Value = Canale;
                return ExecuteSelect("Cognome,Nome", operatori, p1, p2, pCanale, p3);
            }
            else
            {
                // Without a channel filter the array shrinks to three entries, matching IDUTENTE,
                // Cognome and the ID list in that order.
                string[] operatori = { "=", "LIKE", "IN" };
                return ExecuteSelect("Cognome,Nome", operatori, p1, p2,p3);
            }
        }
        /// <summary>
        /// Ritorna tutti i paziente il cui cognome e' compreso tra due cognomi di partenza
        /// </summary>
        /// <param name="cognomeDa"></param>
        /// <param name="cognomeA"></param>
        /// <returns></returns>
        public List<ValbeFen.Entita.Paziente> LeggiCercaCognome(int IDUTENTE, string cognomeDa, string cognomeA)
        {
            System.Data.Common.DbParameter pIDUTENTE = newParameter("IDUTENTE", System.Data.DbType.Int32); pIDUTENTE.Value = IDUTENTE;
            // Both ends of the range use the column name "Cognome", and both are lowercased so
            // they compare against stored lowercase surnames.
            System.Data.Common.DbParameter parCognomeDa = newParameter("Cognome", System.Data.DbType.String); parCognomeDa.Value = this.FiltraCognomeToDb(cognomeDa);
            System.Data.Common.DbParameter parCognomeA = newParameter("Cognome", System.Data.DbType.String); parCognomeA.Value = this.FiltraCognomeToDb(cognomeA);
            // The operators pair positionally as IDUTENTE "=", lower bound ">=", upper bound "<=",
            // so both ends of the range are inclusive.
            string[] operands = { "=", ">=", "<=" }; return ExecuteSelect("Cognome,Nome", operands, pIDUTENTE, parCognomeDa, parCognomeA);
        }
        /// <summary>
        /// Ritorna null se non trova nulla
        /// </summary>
        /// <param name="IDPAZIENTE"></param>
        /// <returns></returns>
        public ValbeFen.Entita.Paziente Leggi1(int IDPAZIENTE)
        {
            System.Data.Common.DbParameter pIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32); pIDPAZIENTE.Value = IDPAZIENTE;
            // Looks up a single patient by primary key alone, with no user filter; ExecuteSelect1
            // yields null when no row matches.
            return ExecuteSelect1(pIDPAZIENTE);
        }
        public ValbeFen.Entita.Paziente Leggi1(int IDUTENTE, int IDPAZIENTE)
        {
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            System.Data.Common.DbParameter pIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            pIDPAZIENTE.Value = IDPAZIENTE;
            // Requiring both IDUTENTE and IDPAZIENTE means a patient ID that belongs to another
            // user returns null instead of that row.
            return ExecuteSelect1(paramIDUtente, pIDPAZIENTE);
        }
        public ValbeFen.Entita.Paziente Leggi1(int IDUTENTE, int IDPAZIENTE, int Canale)
        {
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            System.Data.Common.DbParameter pIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            pIDPAZIENTE.Value = IDPAZIENTE;
            // A negative Canale skips the channel condition, so Leggi1(u, p, -1) behaves like
            // Leggi1(u, p).
            if (Canale >= 0)
            {
                System.Data.Common.DbParameter pCanale = base.newParameter("Canale", System.Data.DbType.Int32); pCanale.Value = Canale;
                return ExecuteSelect1(paramIDUtente, pIDPAZIENTE,pCanale);
            }
            else
            {
                return ExecuteSelect1(paramIDUtente, pIDPAZIENTE);
            }
        }
        /// <summary>
        /// Una lunga serie di sovraccaricate per leggere tutto "TUTTO"
        /// </summary>
        /// <returns></returns>
        public List<ValbeFen.Entita.Paziente> LeggiTutto()
        {
            // Returns every patient in the table, across all users, sorted by surname then first
            // name.
            return ExecuteSelect("Cognome,Nome");
        }
        public List<ValbeFen.Entita.Paziente> LeggiTutto(int IDUTENTE)
        {
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            // Restricts the full listing to one IDUTENTE, keeping the same surname-then-name
            // order.
            return ExecuteSelect("Cognome,Nome", paramIDUtente);
        }
        public List<ValbeFen.Entita.Paziente> LeggiTutto(int IDUTENTE, int Canale)
        {
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            // A Canale of 0 or more narrows the listing to that channel; a negative value returns
            // all of the user's patients.
            if (Canale >= 0)
            {
                System.Data.Common.DbParameter pCanale = base.newParameter("Canale", System.Data.DbType.Int32); pCanale.Value = Canale;
                return ExecuteSelect("Cognome,Nome", paramIDUtente, pCanale);
            }
            else
            {
                return ExecuteSelect("Cognome,Nome", paramIDUtente);
            }
        }
        public List<ValbeFen.Entita.Paziente> LeggiTutto(int IDUTENTE, int Canale, List<int> ListaPazientiIN)
        {
            // A null ID list falls back to the plain user and channel overloads, whereas an empty
            // list goes on to build an empty "IN" value.
            if (ListaPazientiIN == null)
            {
                if (Canale >= 0)
                {
                    return LeggiTutto(IDUTENTE, Canale);
                }
                else
                {
                    return LeggiTutto(IDUTENTE);
                }
            }
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            // Joins the IDs the same way as the surname search: [5, 9] becomes "5,9".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < ListaPazientiIN.Count; i++)
            {
                sb.Append(ListaPazientiIN[i]);
                if (i < ListaPazientiIN.Count - 1) sb.Append(",");
            }
            System.Data.Common.DbParameter pIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32);
            pIDPAZIENTE.Value = sb.ToString();
            if (Canale >= 0)
            {
                System.Data.Common.DbParameter pCanale = base.newParameter("Canale", System.Data.DbType.Int32);
                pCanale.Value = Canale;
                // Positional pairing: IDUTENTE "=", Canale "=", IDPAZIENTE "IN", matching the
                // argument order on the next line.
                string[] operatori = { "=", "=", "IN" };
                return ExecuteSelect("Cognome,Nome", operatori, paramIDUtente, pCanale, pIDPAZIENTE);

            }
            else
            {
                // Without a channel, only the user equality and the ID "IN" condition remain, in
                // that order.
                string[] operatori = { "=", "IN" };
                return ExecuteSelect("Cognome,Nome", operatori, paramIDUtente, pIDPAZIENTE);
            }
        }
        public int LeggiTuttoCount()
        {
            // Counts all rows in the table regardless of user or channel.
            return ExecuteSelectCount();
        }
        public int LeggiTuttoCount(int IDUTENTE)
        {
            System.Data.Common.DbParameter paramIDUtente = newParameter("IDUTENTE", System.Data.DbType.Int32);
            paramIDUtente.Value = IDUTENTE;
            // Counts only the rows that belong to the given IDUTENTE.
            return ExecuteSelectCount(paramIDUtente);
        }


        #endregion
        #region Inserendo
        #endregion
        #region Aggiornando
        public bool UpdateAnamnesi(ValbeFen.Entita.Paziente o)
        {
            // IDPAZIENTE goes first, as in every update in this class, followed only by the
            // physical-profile columns, so this update leaves name, address, photo and dates
            // alone.
            System.Data.Common.DbParameter parIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32); parIDPAZIENTE.Value = o.IDPAZIENTE;
            System.Data.Common.DbParameter parPeso_g = newParameter("Peso_g", System.Data.DbType.Int32); parPeso_g.Value = o.Peso_g;
            System.Data.Common.DbParameter parScarpe_num = newParameter("Scarpe_num", System.Data.DbType.Int32); parScarpe_num.Value = o.Scarpe_num;
            System.Data.Common.DbParameter parAltezza_cm = newParameter("Altezza_cm", System.Data.DbType.Int32); parAltezza_cm.Value = o.Altezza_cm;
            System.Data.Common.DbParameter parMancino = newParameter("Mancino", System.Data.DbType.Boolean); parMancino.Value = o.Mancino;
            System.Data.Common.DbParameter parFumatore = newParameter("Fumatore", System.Data.DbType.Boolean); parFumatore.Value = o.Fumatore;
            // The leading 1 is passed through to the base update together with the parameter list;
            // only the six columns built above are sent.
            return base.ExecuteUpdate(1, parIDPAZIENTE, parPeso_g, parScarpe_num,parAltezza_cm,parMancino,parFumatore);
        }
        public bool UpdateUltimoEsame(ValbeFen.Entita.Paziente o)
        {
            System.Data.Common.DbParameter parIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32); parIDPAZIENTE.Value = o.IDPAZIENTE;
            // Only the last-exam date is written, stored as DateTime ticks to match how Parse
            // reads column 11.
            System.Data.Common.DbParameter pUltimoEsame = newParameter("UltimoEsame", System.Data.DbType.Int64); pUltimoEsame.Value = o.UltimoEsame.Ticks;
            // IDPAZIENTE is placed first and UltimoEsame second, the same leading position used by
            // the other updates.
            return base.ExecuteUpdate(1, parIDPAZIENTE, pUltimoEsame);
        }

        #endregion
        #region Cancellando
        #endregion
        #region Strutturali
        /// <summary>
        /// Update di un record.
        /// </summary>
        public override bool Update(ValbeFen.Entita.Paziente o)
        {
            //Attenzione! Nome e Cognome vengono fisicamente separati sul DB
            System.Data.Common.DbParameter parIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32); parIDPAZIENTE.Value = o.IDPAZIENTE;
            // IDUTENTE is rewritten on every full update, so an entity with a changed owner moves
            // to that user.
            System.Data.Common.DbParameter parIDUTENTE = newParameter("IDUTENTE", System.Data.DbType.Int32); parIDUTENTE.Value = o.IDUTENTE;
            // First name is stored as typed; only the surname gets lowercased.
            System.Data.Common.DbParameter parNome = newParameter("Nome", System.Data.DbType.String); parNome.Value = o.Nome;
            //Il cognome viene memorizzato in minuscolo
            System.Data.Common.DbParameter parCognome = newParameter("Cognome", System.Data.DbType.String); parCognome.Value = this.FiltraCognomeToDb(o.Cognome);
            System.Data.Common.DbParameter parIndirizzo = newParameter("Indirizzo", System.Data.DbType.String); parIndirizzo.Value = o.Indirizzo;
            System.Data.Common.DbParameter parCitta = newParameter("Citta", System.Data.DbType.String); parCitta.Value = o.Citta;
            System.Data.Common.DbParameter parCAP = newParameter("CAP", System.Data.DbType.String); parCAP.Value = o.CAP;
            System.Data.Common.DbParameter parTelefono = newParameter("Telefono", System.Data.DbType.String); parTelefono.Value = o.Telefono;
            System.Data.Common.DbParameter parSesso = newParameter("Sesso", System.Data.DbType.String); parSesso.Value = o.Sesso;
            System.Data.Common.DbParameter parDataNascita = newParameter("DataNascita", System.Data.DbType.Int64); parDataNascita.Value = o.DataNascita.Ticks;
            System.Data.Common.DbParameter pUltimoEsame = newParameter("UltimoEsame", System.Data.DbType.Int64); pUltimoEsame.Value = o.UltimoEsame.Ticks;
            // A photo is re-encoded as JPEG bytes through Uty.BitmapDataFromBitmap; with no photo
            // the Binary parameter gets null.
            System.Data.Common.DbParameter parFoto = newParameter("Foto", System.Data.DbType.Binary); parFoto.Value = o.Foto != null ? Uty.BitmapDataFromBitmap(o.Foto, System.Drawing.Imaging.ImageFormat.Jpeg) : null;
            System.Data.Common.DbParameter parTitolo = newParameter("Titolo", System.Data.DbType.String); parTitolo.Value = o.Titolo;
            System.Data.Common.DbParameter parProvincia = newParameter("Provincia", System.Data.DbType.String); parProvincia.Value = o.Provincia;
            System.Data.Common.DbParameter parStato = newParameter("Stato", System.Data.DbType.String); parStato.Value = o.Stato;
            System.Data.Common.DbParameter parProfessione = newParameter("Professione", System.Data.DbType.String); parProfessione.Value = o.Professione;
            System.Data.Common.DbParameter parPeso_g = newParameter("Peso_g", System.Data.DbType.Int32); parPeso_g.Value = o.Peso_g;
            System.Data.Common.DbParameter parScarpe_num = newParameter("Scarpe_num", System.Data.DbType.Int32); parScarpe_num.Value = o.Scarpe_num;
            System.Data.Common.DbParameter parAltezza_cm = newParameter("Altezza_cm", System.Data.DbType.Int32); parAltezza_cm.Value = o.Altezza_cm;
            System.Data.Common.DbParameter parMancino = newParameter("Mancino", System.Data.DbType.Boolean); parMancino.Value = o.Mancino;
            System.Data.Common.DbParameter parFumatore = newParameter("Fumatore", System.Data.DbType.Boolean); parFumatore.Value = o.Fumatore;
            System.Data.Common.DbParameter parCodStudioEsterno = newParameter("CodStudioEsterno", System.Data.DbType.String); parCodStudioEsterno.Value = o.CodStudioEsterno;
            System.Data.Common.DbParameter parCodDottoreEsterno = newParameter("CodDottoreEsterno", System.Data.DbType.String); parCodDottoreEsterno.Value = o.CodDottoreEsterno;
            // Canale is written from the entity as is, with none of the negative-value handling
            // that the readers apply.
            System.Data.Common.DbParameter parCanale = newParameter("Canale", System.Data.DbType.Int32); parCanale.Value = o.Canale;
            // The surname as typed is kept in CognomeVisualizzato, next to the lowercased Cognome;
            // Parse fills the entity's Cognome from this column, so the displayed case survives a
            // save.
            System.Data.Common.DbParameter parCognomeVisualizzato = newParameter("CognomeVisualizzato", System.Data.DbType.String); parCognomeVisualizzato.Value = o.Cognome;
            // The unsigned flag word is cast to a signed int to fit the Int32 column; in the
            // default unchecked context the bits are kept, so 4294967295 is stored as -1 and
            // Parse's uint cast turns it back.
            System.Data.Common.DbParameter parBitArray = newParameter("BitArray", System.Data.DbType.Int32); parBitArray.Value = (int)o.BitArr;
            System.Data.Common.DbParameter parNote = newParameter("Note", System.Data.DbType.String); parNote.Value = o.Note;
            // Every writable column is sent in one call with IDPAZIENTE first; adding a column
            // means adding both a parameter here and a matching entry in Insert and Parse.
            return base.ExecuteUpdate(1, parIDPAZIENTE, parIDUTENTE, parNome, parCognome, parIndirizzo, parCitta, parCAP, parTelefono, parSesso,
                parDataNascita, pUltimoEsame, parFoto, parTitolo, parProvincia, parStato, parProfessione, parPeso_g, parScarpe_num, parAltezza_cm, parMancino, parFumatore, parCodStudioEsterno, parCodDottoreEsterno, parCanale, parCognomeVisualizzato, parBitArray, parNote);
        }
        /// <summary>
        /// Inserisci un nuovo record
        /// </summary>
        public override bool Insert(ValbeFen.Entita.Paziente o)
        {
            //ATTENZIONE!!! I nomi dei parametri DEVE corrispondere esattamente ai nomi delle colonne del db.Questo vincolo permette praticità nei metodi Insert e Update.
            //Attenzione! Nome e Cognome vengono fisicamente separati sul DB
            System.Data.Common.DbParameter parIDUTENTE = newParameter("IDUTENTE", System.Data.DbType.Int32); parIDUTENTE.Value = o.IDUTENTE;
            System.Data.Common.DbParameter parNome = newParameter("Nome", System.Data.DbType.String); parNome.Value = o.Nome;
            //Il cognome viene memorizzato in minuscolo
            System.Data.Common.DbParameter parCognome = newParameter("Cognome", System.Data.DbType.String); parCognome.Value = this.FiltraCognomeToDb(o.Cognome);
            System.Data.Common.DbParameter parIndirizzo = newParameter("Indirizzo", System.Data.DbType.String); parIndirizzo.Value = o.Indirizzo;
            System.Data.Common.DbParameter parCitta = newParameter("Citta", System.Data.DbType.String); parCitta.Value = o.Citta;
            System.Data.Common.DbParameter parCAP = newParameter("CAP", System.Data.DbType.String); parCAP.Value = o.CAP;
            System.Data.Common.DbParameter parTelefono = newParameter("Telefono", System.Data.DbType.String); parTelefono.Value = o.Telefono;
            System.Data.Common.DbParameter parSesso = newParameter("Sesso", System.Data.DbType.String); parSesso.Value = o.Sesso;
            System.Data.Common.DbParameter parDataNascita = newParameter("DataNascita", System.Data.DbType.Int64); parDataNascita.Value = o.DataNascita.Ticks;
            // A new patient always starts with UltimoEsame set to 0 ticks, whatever the entity
            // holds; UpdateUltimoEsame sets the real value later.
            System.Data.Common.DbParameter pUltimoEsame = newParameter("UltimoEsame", System.Data.DbType.Int64); pUltimoEsame.Value = 0;
            // Same JPEG conversion as Update, so inserted and updated photos share one stored
            // format.
            System.Data.Common.DbParameter parFoto = newParameter("Foto", System.Data.DbType.Binary); parFoto.Value = o.Foto != null ? Uty.BitmapDataFromBitmap(o.Foto, System.Drawing.Imaging.ImageFormat.Jpeg) : null;
            System.Data.Common.DbParameter parTitolo = newParameter("Titolo", System.Data.DbType.String); parTitolo.Value = o.Titolo;
            System.Data.Common.DbParameter parProvincia = newParameter("Provincia", System.Data.DbType.String); parProvincia.Value = o.Provincia;
            System.Data.Common.DbParameter parStato = newParameter("Stato", System.Data.DbType.String); parStato.Value = o.Stato;
            System.Data.Common.DbParameter parProfessione = newParameter("Professione", System.Data.DbType.String); parProfessione.Value = o.Professione;
            System.Data.Common.DbParameter parPeso_g = newParameter("Peso_g", System.Data.DbType.Int32); parPeso_g.Value = o.Peso_g;
            System.Data.Common.DbParameter parScarpe_num = newParameter("Scarpe_num", System.Data.DbType.Int32); parScarpe_num.Value = o.Scarpe_num;
            System.Data.Common.DbParameter parAltezza_cm = newParameter("Altezza_cm", System.Data.DbType.Int32); parAltezza_cm.Value = o.Altezza_cm;
            System.Data.Common.DbParameter parMancino = newParameter("Mancino", System.Data.DbType.Boolean); parMancino.Value = o.Mancino;
            System.Data.Common.DbParameter parFumatore = newParameter("Fumatore", System.Data.DbType.Boolean); parFumatore.Value = o.Fumatore;
            System.Data.Common.DbParameter parCodStudioEsterno = newParameter("CodStudioEsterno", System.Data.DbType.String); parCodStudioEsterno.Value = o.CodStudioEsterno;
            System.Data.Common.DbParameter parCodDottoreEsterno = newParameter("CodDottoreEsterno", System.Data.DbType.String); parCodDottoreEsterno.Value = o.CodDottoreEsterno;
            System.Data.Common.DbParameter parCanale = newParameter("Canale", System.Data.DbType.Int32); parCanale.Value = o.Canale;
            // As in Update, the surname with its original case goes to CognomeVisualizzato, since
            // Cognome holds only the lowercase search key.
            System.Data.Common.DbParameter parCognomeVisualizzato = newParameter("CognomeVisualizzato", System.Data.DbType.String); parCognomeVisualizzato.Value = o.Cognome;
            System.Data.Common.DbParameter parBitArray = newParameter("BitArray", System.Data.DbType.Int32); parBitArray.Value = (int)o.BitArr;
            System.Data.Common.DbParameter parNote = newParameter("Note", System.Data.DbType.String); parNote.Value = o.Note;
            // IDPAZIENTE is not passed, so the row's ID comes from the database;
            // LeggiUltimoPaziente can then read the new row back as the highest IDPAZIENTE.
            return base.ExecuteInsert(parIDUTENTE, parNome, parCognome, parIndirizzo, parCitta, parCAP, parTelefono, parSesso,
                parDataNascita, pUltimoEsame, parFoto, parTitolo, parProvincia, parStato, parProfessione, parPeso_g, parScarpe_num, parAltezza_cm, parMancino, parFumatore, parCodStudioEsterno, parCodDottoreEsterno, parCanale, parCognomeVisualizzato, parBitArray,parNote);
        }
        /// <summary>
        /// Cancella un record.
        /// </summary>
        public override bool Delete(ValbeFen.Entita.Paziente o)
        {
            // Only the entity's IDPAZIENTE is used; every other field of o is ignored.
            System.Data.Common.DbParameter pIDPAZIENTE = newParameter("IDPAZIENTE", System.Data.DbType.Int32); pIDPAZIENTE.Value = o.IDPAZIENTE;
            return base.ExecuteDelete(pIDPAZIENTE);
        }
        public bool DeletePazientiUtente(int IDUTENTE)
        {
            System.Data.Common.DbParameter pIDUTENTE = newParameter("IDUTENTE", System.Data.DbType.Int32); pIDUTENTE.Value = IDUTENTE;
            // Deletes every patient row owned by the given IDUTENTE in a single call.
            return base.ExecuteDelete(pIDUTENTE);
        }
        /// <summary>
        /// Popolazione dell'entita' da db
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public override ValbeFen.Entita.Paziente Parse(System.Data.Common.DbDataReader dr)
        {
            // Columns are read by fixed index, so the table's column order must match these
            // positions. Index 3 is never read, and Cognome comes from index 24, the display form.
            // Sesso falls back to 'M' through GetChar, and index 25 is cast back to uint to
            // restore the flag word.
            return new ValbeFen.Entita.Paziente()
            {
                IDPAZIENTE = GetInt32(dr, 0),
                IDUTENTE = GetInt32(dr, 1),
                Nome = GetString(dr, 2),
                Indirizzo = GetString(dr, 4),
                Citta = GetString(dr, 5),
                CAP = GetString(dr, 6),
                Telefono = GetString(dr, 7),
                Sesso = GetChar(dr, 8, 'M'),
                DataNascita = GetLongDateTime(dr, 9),
                Foto = GetBitmapBinary(dr, 10),
                UltimoEsame = GetLongDateTime(dr, 11),
                Titolo = GetString(dr, 12),
                Provincia = GetString(dr, 13),
                Stato = GetString(dr, 14),
                Professione = GetString(dr, 15),
                Peso_g = GetInt32(dr, 16),
                Scarpe_num = GetInt32(dr, 17),
                Altezza_cm = GetInt32(dr, 18),
                Mancino = GetBoolean(dr, 19),
                Fumatore = GetBoolean(dr, 20),
                CodStudioEsterno = GetString(dr, 21),
                CodDottoreEsterno = GetString(dr, 22),
                Canale = GetInt32(dr, 23),
                Cognome = GetString(dr, 24),
                BitArr = (uint)GetInt32(dr, 25),
                Note = GetString(dr, 26),
            };
        }
        #endregion
        #endregion
    }
    #endregion
}
