// Stand-in for the workstation's exam-type services (proxies ValbeFen.Core/src/WebServiceTipoEsame, WebServiceTipoEsameBio):
// the operations DMTipoEsame and DMTipoEsameBio call, done on the SQLite file by their DM*Local classes.
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using WT = ValbeFen.WebServiceTipoEsame;
using WB = ValbeFen.WebServiceTipoEsameBio;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceTipoEsame", Namespace = Spazi.ClinicRecords)]
    public interface IServizioTipoEsame
    {
        [OperationContract] WT.TipoEsame Leggi1(string CODESAME);
        [OperationContract] WT.TipoEsame LeggiUltimaEntita(int TipoHardware);
        [OperationContract] List<WT.TipoEsame> LeggiTutto(int TipoHardware);
        [OperationContract] int LeggiTuttoCount(int TipoHardware);
        [OperationContract] bool Update(WT.TipoEsame o);
        [OperationContract] bool Insert(WT.TipoEsame o);
        [OperationContract] bool Delete(WT.TipoEsame o);
        [OperationContract] bool ExecuteVACUUM();
    }

    public class ServizioTipoEsame : IServizioTipoEsame
    {
        readonly DMTipoEsameLocal DML = new DMTipoEsameLocal();

        public WT.TipoEsame Leggi1(string CODESAME) { return DMTipoEsame.ConvertiInWebService(DML.Leggi1(CODESAME)); }
        public WT.TipoEsame LeggiUltimaEntita(int TipoHardware) { return DMTipoEsame.ConvertiInWebService(DML.LeggiUltimaEntita(TipoHardware)); }
        public List<WT.TipoEsame> LeggiTutto(int TipoHardware) { return ServerWorkstation.Lista<E.TipoEsame, WT.TipoEsame>(DML.LeggiTutto(TipoHardware), DMTipoEsame.ConvertiInWebService); }
        public int LeggiTuttoCount(int TipoHardware) { return DML.LeggiTuttoCount(TipoHardware); }
        public bool Update(WT.TipoEsame o) { return DML.Update(DMTipoEsame.ConvertiDaWebService(o)); }
        public bool Insert(WT.TipoEsame o) { return DML.Insert(DMTipoEsame.ConvertiDaWebService(o)); }
        public bool Delete(WT.TipoEsame o) { return DML.Delete(DMTipoEsame.ConvertiDaWebService(o)); }
        public bool ExecuteVACUUM() { return DML.ExecuteVACUUM(); }
    }

    [ServiceContract(Name = "IServiceTipoEsameBio", Namespace = Spazi.ClinicRecords)]
    public interface IServizioTipoEsameBio
    {
        [OperationContract] WB.TipoEsameBio Leggi1(string CODESAME);
        [OperationContract] WB.TipoEsameBio LeggiUltimaEntita(int TipoHardware);
        [OperationContract] List<WB.TipoEsameBio> LeggiTutto(int TipoHardware);
        [OperationContract] int LeggiTuttoCount(int TipoHardware);
        [OperationContract] bool Update(WB.TipoEsameBio o);
        [OperationContract] bool Insert(WB.TipoEsameBio o);
        [OperationContract] bool Delete(WB.TipoEsameBio o);
    }

    public class ServizioTipoEsameBio : IServizioTipoEsameBio
    {
        readonly DMTipoEsameBioLocal DML = new DMTipoEsameBioLocal();

        public WB.TipoEsameBio Leggi1(string CODESAME) { return DMTipoEsameBio.ConvertiInWebService(DML.Leggi1(CODESAME)); }
        public WB.TipoEsameBio LeggiUltimaEntita(int TipoHardware) { return DMTipoEsameBio.ConvertiInWebService(DML.LeggiUltimaEntita(TipoHardware)); }
        public List<WB.TipoEsameBio> LeggiTutto(int TipoHardware) { return ServerWorkstation.Lista<E.TipoEsameBio, WB.TipoEsameBio>(DML.LeggiTutto(TipoHardware), DMTipoEsameBio.ConvertiInWebService); }
        public int LeggiTuttoCount(int TipoHardware) { return DML.LeggiTuttoCount(TipoHardware); }
        public bool Update(WB.TipoEsameBio o) { return DML.Update(DMTipoEsameBio.ConvertiDaWebService(o)); }
        public bool Insert(WB.TipoEsameBio o) { return DML.Insert(DMTipoEsameBio.ConvertiDaWebService(o)); }
        public bool Delete(WB.TipoEsameBio o) { return DML.Delete(DMTipoEsameBio.ConvertiDaWebService(o)); }
    }
}
