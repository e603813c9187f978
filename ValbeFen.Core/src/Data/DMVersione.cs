/*
 * Reads and writes database version records, and upgrades the database schema up to version 2.
 * DMVersione sends each read and write either to a web service client or to a local data-access
 * object. It uses the web service only when the shared flags say workgroup mode with no external
 * database. Static converters copy the five Versione fields between the entity and the service
 * contract type. DBUpdate reads the version row with ID 1 through Istanze, and CheckDB reports
 * whether an upgrade is due. UpdateDB then runs each missing version step through UpdateV, first
 * for the local row and then, if asked, for the external row.
 */
using ValbeFen.Entita;
using ValbeFen.Properties;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ValbeFen.Data
{
    /// <summary>
    /// Each public data method tests the same two static flags on every call. So the route is
    /// chosen when the method runs, not when the object is built.
    /// </summary>
    public class DMVersione
    {
        /// <summary>
        /// Set only by the constructors, and only when the workgroup condition holds; otherwise it
        /// stays null and the data methods use DML.
        /// </summary>
        public WebServiceVersione.ServiceVersioneClient WebService;

        /// <summary>
        /// Per instance, so each DMVersione keeps the database its own constructor chose.
        /// </summary>
        private DMVersioneLocal DML;
        
        /// <summary>
        /// Each access builds a new instance, and with it a new web client and a new DML.
        /// </summary>
        public static DMVersione DM { get => new DMVersione(Istanze.IsExternDB); }

        /// <summary>
        /// Builds the DML with its default database, then creates a basic-HTTP client for the
        /// "ServiceVersione/basic" endpoint under Istanze.Url_Workstation, with settings applied by
        /// Uty.ImpostaParametriWebService.
        /// </summary>
        public DMVersione()
        {
            DML = new DMVersioneLocal();
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding basicBinding = new BasicHttpBinding();
                EndpointAddress endpointAddress = new EndpointAddress(Istanze.Url_Workstation + "ServiceVersione/basic");
                WebService = new WebServiceVersione.ServiceVersioneClient(basicBinding, endpointAddress);
                Uty.ImpostaParametriWebService(basicBinding, WebService.Endpoint);
            }
        }

        /// <summary>
        /// The parameter chooses the database of DML only; whether a web client is created depends
        /// on the static Istanze.IsExternDB flag.
        /// </summary>
        public DMVersione(bool IsExternDB)
        {
            DML = new DMVersioneLocal(IsExternDB);
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                BasicHttpBinding basicBinding = new BasicHttpBinding();
                EndpointAddress endpointAddress = new EndpointAddress(Istanze.Url_Workstation + "ServiceVersione/basic");
                WebService = new WebServiceVersione.ServiceVersioneClient(basicBinding, endpointAddress);
                Uty.ImpostaParametriWebService(basicBinding, WebService.Endpoint);
            }
        }

        /// <summary>
        /// Returns the record with this ID converted from the service type, or whatever DML
        /// returns; a null service reply becomes null.
        /// </summary>
        public Versione Leggi1(int ID)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.Leggi1(ID));
            }

            return DML.Leggi1(ID);
        }

        /// <summary>
        /// A null list from the service stays null rather than becoming an empty list.
        /// </summary>
        public List<Versione> LeggiTutto()
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return ConvertiDaWebService(WebService.LeggiTutto());
            }

            return DML.LeggiTutto();
        }

        /// <summary>
        /// Converts the entity to the service type before sending and returns the boolean the
        /// chosen backend reports.
        /// </summary>
        public bool Update(Versione o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Update(ConvertiInWebService(o));
            }

            return DML.Update(o);
        }

        public bool Insert(Versione o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Insert(ConvertiInWebService(o));
            }

            return DML.Insert(o);
        }

        public bool Delete(Versione o)
        {
            if (Istanze.isLizardWorkgroup && !Istanze.IsExternDB)
            {
                return WebService.Delete(ConvertiInWebService(o));
            }

            return DML.Delete(o);
        }

        /// <summary>
        /// Converts item by item, so a null element in the input becomes a null element in the
        /// result.
        /// </summary>
        public static List<Versione> ConvertiDaWebService(List<WebServiceVersione.Versione> Lobj)
        {
            if (Lobj == null)
                return null;

            List<Versione> lista = new List<Versione>();
            foreach (WebServiceVersione.Versione o in Lobj)
            {
                lista.Add(ConvertiDaWebService(o));
            }

            return lista;
        }

        /// <summary>
        /// Copies BitArr, DBVER, ExternDB, ID and Password; a null input gives null.
        /// </summary>
        public static Versione ConvertiDaWebService(WebServiceVersione.Versione obj)
        {
            if (obj == null)
                return null;

            return new Versione()
            {
                BitArr = obj.BitArr,
                DBVER = obj.DBVER,
                ExternDB = obj.ExternDB,
                ID = obj.ID,
                Password = obj.Password
            };
        }

        /// <summary>
        /// Mirror of the list converter above, going from entity to service type.
        /// </summary>
        public static List<WebServiceVersione.Versione> ConvertiInWebService(List<Versione> Lobj)
        {
            if (Lobj == null)
                return null;

            List<WebServiceVersione.Versione> lista = new List<WebServiceVersione.Versione>();
            foreach (Versione o in Lobj)
            {
                lista.Add(ConvertiInWebService(o));
            }

            return lista;
        }

        /// <summary>
        /// Copies the same five fields as ConvertiDaWebService, so a field added to one side must
        /// be added to both.
        /// </summary>
        public static WebServiceVersione.Versione ConvertiInWebService(Versione obj)
        {
            if (obj == null)
                return null;

            return new WebServiceVersione.Versione()
            {
                BitArr = obj.BitArr,
                DBVER = obj.DBVER,
                ExternDB = obj.ExternDB,
                ID = obj.ID,
                Password = obj.Password
            };
        }
    }

    public static class DBUpdate
    {
        /// <summary>
        /// Target schema version; every step from the stored DBVER plus one up to this value is
        /// applied.
        /// </summary>
        public const int VerAggiornata = 2;

        /// <summary>
        /// Returns true when an upgrade is needed: for example local DBVER 1 gives true, and local
        /// 2 with an external DBVER 1 and IsExternDB gives true. A missing row gives false, and the
        /// external row is only read if the local one is current.
        /// </summary>
        public static bool CheckDB(bool IsExternDB)
        {
            Versione V_ori = Istanze._DMVersione.Leggi1(1);
            if (V_ori == null)
                return false;

            if (V_ori.DBVER < VerAggiornata)
                return true;

            if (IsExternDB)
            {
                V_ori = Istanze._DMVersioneExt.Leggi1(1);
                if (V_ori == null)
                    return false;

                if (V_ori.DBVER < VerAggiornata)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false at once if a version row is missing; otherwise it returns true only if
        /// every step run reported success.
        /// </summary>
        public static bool UpdateDB(bool IsExternDB)
        {
            Versione V_ori = Istanze._DMVersione.Leggi1(1);
            if (V_ori == null)
                return false;

            bool AllStmUpDateOK = true;
            if (V_ori.DBVER < VerAggiornata)
            {
                // With a stored DBVER of 1 this runs only Ver = 2; with DBVER 2 the loop body is
                // skipped.
                for (int Ver = V_ori.DBVER + 1; Ver <= VerAggiornata; Ver++)
                {
                    // Because && short-circuits, once a step returns false no later step runs, in
                    // this loop or in the external loop.
                    AllStmUpDateOK = AllStmUpDateOK && UpdateV(Ver, IsExternDB, false);
                }
            }
            // The external row is read and upgraded after the local steps, with UpdateExternDB
            // true so only its version row changes.
            if (IsExternDB)
            {
                V_ori = Istanze._DMVersioneExt.Leggi1(1);
                if (V_ori == null)
                    return false;

                if (V_ori.DBVER < VerAggiornata)
                {
                    for (int Ver = V_ori.DBVER + 1; Ver <= VerAggiornata; Ver++)
                    {
                        AllStmUpDateOK = AllStmUpDateOK && UpdateV(Ver, IsExternDB, true);
                    }
                }
            }
            return AllStmUpDateOK;
        }

        /// <summary>
        /// Applies one version step; VER picks the case, and any version without a case returns
        /// false.
        /// </summary>
        private static bool UpdateV(int VER, bool IsExternDB, bool UpdateExternDB)
        {
            switch (VER)
            {
                case 2:
                    Versione V_up = new Versione();
                    V_up.ID = 1;
                    V_up.DBVER = 2;
                    // For the external database the step only sets its version row to 2 with
                    // ExternDB 1; no schema statements run there.
                    if (IsExternDB & UpdateExternDB)
                    {
                        V_up.ExternDB = 1;
                        Istanze._DMVersioneExt.Update(V_up);
                    }

                    // The schema changes run only on the local pass, where the version row is
                    // written with ExternDB 0.
                    if (!UpdateExternDB)
                    {
                        V_up.ExternDB = 0;
                        // The step runs in one transaction: a statement that fails rolls back the
                        // whole step and leaves the version row as it was, so the next start runs
                        // the step again from the start.
                        Exception ultimoErroreDB = Istanze.LastDBException;
                        // The statements go through DMTipoEsameLocal.DM, which builds a new data
                        // object for each access. Failures are found by comparing
                        // Istanze.LastDBException, not by the return values of these calls.
                        DMTipoEsameLocal.DM.ExecuteUpdate("BEGIN TRANSACTION;");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"ALTER TABLE TipoEsami ADD COLUMN TipoHardware INTEGER NOT NULL DEFAULT 0;");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"ALTER TABLE TipoEsamiBio ADD COLUMN TipoHardware INTEGER NOT NULL DEFAULT 0;");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"ALTER TABLE Procedure ADD COLUMN TipoHardware INTEGER NOT NULL DEFAULT 0;");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"--
CREATE TABLE EsamiOcchiale (
	IDPAZIENTE INTEGER NOT NULL,
	IDESAME INTEGER NOT NULL,
	IDSTUDIO INTEGER NOT NULL DEFAULT 0,
	CODESAME VARCHAR(10) NOT NULL,
	Data LONG NOT NULL,
	DurataEsame_ms INTEGER NOT NULL,
	Stato INTEGER NOT NULL,
	Note VARCHAR(4096),
	Descrizione VARCHAR(1024),
	DatiPesate BLOB,
	Hz FLOAT(50) NOT NULL
	DEFAULT 10,
	Canale INTEGER DEFAULT 0,
	VersioneSoftware INTEGER DEFAULT 0,
	CodStudioEsterno VARCHAR(100),
	CodDottoreEsterno VARCHAR(100),
	BitArray INTEGER,
	MaxGradoDx INTEGER,
	MaxGradoSx INTEGER,
	MinPitch INTEGER,
	MaxPitch INTEGER,
	MinRoll INTEGER,
	MaxRoll INTEGER,
	PRIMARY KEY(IDPAZIENTE,IDESAME)
);");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"CREATE INDEX data_pazienti_o ON EsamiOcchiale (Data,IDPAZIENTE);");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"CREATE INDEX paz_o ON EsamiOcchiale (IDPAZIENTE,IDESAME);");
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"CREATE INDEX studio_esami_o ON EsamiOcchiale (IDSTUDIO,IDPAZIENTE,IDESAME);");
                        // Registers the OCC exam type as hardware type 1, while the types already
                        // present keep the default of 0.
                        DMTipoEsameLocal.DM.ExecuteUpdate(@"INSERT INTO TipoEsami (CODESAME, CodTitolo, RichiestaDescrizione, TitoloDescrizione, DurataPredefinita_ms, EntitaUtente, Hz, BitArray, Ordine, Visibile, TipoHardware) VALUES ('OCC', 'TipoEsame_OCC', 0, 'TipoEsame_OCC_DESC', 51200, 0, 100.0, 0, 1, 1, 1);");
                        // The local version row moves to 2 last, in the same transaction.
                        Istanze._DMVersione.Update(V_up);
                        // A new exception object recorded at any point since the step began counts
                        // as failure, even one from the version-row update itself.
                        if (Istanze.LastDBException != ultimoErroreDB)
                        {
                            DMTipoEsameLocal.DM.ExecuteUpdate("ROLLBACK;");
                            return false;
                        }
                        DMTipoEsameLocal.DM.ExecuteUpdate("COMMIT;");
                    }

                    return true;
            }
            // Reached for any version other than 2, so UpdateDB reports failure for a step it
            // cannot apply.
            return false;
        }
    }
}
