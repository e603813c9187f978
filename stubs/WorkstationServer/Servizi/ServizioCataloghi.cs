// Stand-in for the workstation's muscle, licence and version services (proxies ValbeFen.Core/src/WebServiceMuscolo,
// WebServiceLicenza, WebServiceVersione): the operations DMMuscolo, DMLicenza and DMVersione call, done on the
// SQLite file by their DM*Local classes. The licence record is only stored and read back here; its checks
// stay in the program.
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using WM = ValbeFen.WebServiceMuscolo;
using WL = ValbeFen.WebServiceLicenza;
using WV = ValbeFen.WebServiceVersione;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceMuscolo", Namespace = Spazi.ValbeFen)]
    public interface IServizioMuscolo
    {
        [OperationContract] WM.Muscolo Leggi1(string Codice);
        [OperationContract] List<WM.Muscolo> LeggiTutto();
        [OperationContract] int LeggiTuttoCount();
        [OperationContract] bool Update(WM.Muscolo o);
        [OperationContract] bool Insert(WM.Muscolo o);
        [OperationContract] bool Delete(WM.Muscolo o);
    }

    public class ServizioMuscolo : IServizioMuscolo
    {
        readonly DMMuscoloLocal DML = new DMMuscoloLocal();

        public WM.Muscolo Leggi1(string Codice) { return DMMuscolo.ConvertiInWebService(DML.Leggi1(Codice)); }
        public List<WM.Muscolo> LeggiTutto() { return ServerWorkstation.Lista<E.Muscolo, WM.Muscolo>(DML.LeggiTutto(), DMMuscolo.ConvertiInWebService); }
        public int LeggiTuttoCount() { return DML.LeggiTuttoCount(); }
        public bool Update(WM.Muscolo o) { return DML.Update(DMMuscolo.ConvertiDaWebService(o)); }
        public bool Insert(WM.Muscolo o) { return DML.Insert(DMMuscolo.ConvertiDaWebService(o)); }
        public bool Delete(WM.Muscolo o) { return DML.Delete(DMMuscolo.ConvertiDaWebService(o)); }
    }

    [ServiceContract(Name = "IServiceLicenza", Namespace = Spazi.ValbeFen)]
    public interface IServizioLicenza
    {
        [OperationContract] WL.Licenza Leggi1(int IDSTUDIO);
        [OperationContract] List<WL.Licenza> LeggiTutto();
        [OperationContract] bool Update(WL.Licenza o);
        [OperationContract] bool Insert(WL.Licenza o);
        [OperationContract] bool Delete(WL.Licenza o);
    }

    public class ServizioLicenza : IServizioLicenza
    {
        readonly DMLicenzaLocal DML = new DMLicenzaLocal();

        public WL.Licenza Leggi1(int IDSTUDIO) { return DMLicenza.ConvertiInWebService(DML.Leggi1(IDSTUDIO)); }
        public List<WL.Licenza> LeggiTutto() { return ServerWorkstation.Lista<E.Licenza, WL.Licenza>(DML.LeggiTutto(), DMLicenza.ConvertiInWebService); }
        public bool Update(WL.Licenza o) { return DML.Update(DMLicenza.ConvertiDaWebService(o)); }
        public bool Insert(WL.Licenza o) { return DML.Insert(DMLicenza.ConvertiDaWebService(o)); }
        public bool Delete(WL.Licenza o) { return DML.Delete(DMLicenza.ConvertiDaWebService(o)); }
    }

    [ServiceContract(Name = "IServiceVersione", Namespace = Spazi.ClinicRecords)]
    public interface IServizioVersione
    {
        [OperationContract] WV.Versione Leggi1(int ID);
        [OperationContract] List<WV.Versione> LeggiTutto();
        [OperationContract] bool Update(WV.Versione o);
        [OperationContract] bool Insert(WV.Versione o);
        [OperationContract] bool Delete(WV.Versione o);
    }

    public class ServizioVersione : IServizioVersione
    {
        readonly DMVersioneLocal DML = new DMVersioneLocal();

        public WV.Versione Leggi1(int ID) { return DMVersione.ConvertiInWebService(DML.Leggi1(ID)); }
        public List<WV.Versione> LeggiTutto() { return ServerWorkstation.Lista<E.Versione, WV.Versione>(DML.LeggiTutto(), DMVersione.ConvertiInWebService); }
        public bool Update(WV.Versione o) { return DML.Update(DMVersione.ConvertiDaWebService(o)); }
        public bool Insert(WV.Versione o) { return DML.Insert(DMVersione.ConvertiDaWebService(o)); }
        public bool Delete(WV.Versione o) { return DML.Delete(DMVersione.ConvertiDaWebService(o)); }
    }
}
