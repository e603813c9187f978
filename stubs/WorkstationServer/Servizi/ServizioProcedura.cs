// Stand-in for the workstation's procedure services (proxies ValbeFen.Core/src/WebServiceProcedura, WebServiceTipoEsameProcedura):
// the operations DMProcedura and DMTipoEsameProcedura call, done on the SQLite file by their DM*Local classes.
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using WP = ValbeFen.WebServiceProcedura;
using WT = ValbeFen.WebServiceTipoEsameProcedura;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceProcedura", Namespace = Spazi.ClinicRecords)]
    public interface IServizioProcedura
    {
        [OperationContract] WP.Procedura Leggi1(int IDPROCEDURA);
        [OperationContract] WP.Procedura LeggiUltimaEntita(int TipoHardware);
        [OperationContract] List<WP.Procedura> LeggiTutto(int TipoHardware);
        [OperationContract] int LeggiTuttoCount(int TipoHardware);
        [OperationContract] bool Update(WP.Procedura o);
        [OperationContract] bool Insert(WP.Procedura o);
        [OperationContract] bool Delete(WP.Procedura o);
        [OperationContract] bool DeleteProcedura(int IDPROCEDURA);
    }

    public class ServizioProcedura : IServizioProcedura
    {
        readonly DMProceduraLocal DML = new DMProceduraLocal();

        public WP.Procedura Leggi1(int IDPROCEDURA) { return DMProcedura.ConvertiInWebService(DML.Leggi1(IDPROCEDURA)); }
        public WP.Procedura LeggiUltimaEntita(int TipoHardware) { return DMProcedura.ConvertiInWebService(DML.LeggiUltimaEntita(TipoHardware)); }
        public List<WP.Procedura> LeggiTutto(int TipoHardware) { return ServerWorkstation.Lista<E.Procedura, WP.Procedura>(DML.LeggiTutto(TipoHardware), DMProcedura.ConvertiInWebService); }
        public int LeggiTuttoCount(int TipoHardware) { return DML.LeggiTuttoCount(TipoHardware); }
        public bool Update(WP.Procedura o) { return DML.Update(DMProcedura.ConvertiDaWebService(o)); }
        public bool Insert(WP.Procedura o) { return DML.Insert(DMProcedura.ConvertiDaWebService(o)); }
        public bool Delete(WP.Procedura o) { return DML.Delete(DMProcedura.ConvertiDaWebService(o)); }
        public bool DeleteProcedura(int IDPROCEDURA) { return DML.DeleteProcedura(IDPROCEDURA); }
    }

    [ServiceContract(Name = "IServiceTipoEsameProcedura", Namespace = Spazi.ClinicRecords)]
    public interface IServizioTipoEsameProcedura
    {
        [OperationContract] WT.TipoEsameProcedura Leggi1(int IDESAMEPROCEDURA);
        [OperationContract] List<WT.TipoEsameProcedura> LeggiProcedura(int IDPROCEDURA);
        [OperationContract] int LeggiProceduraCount(int IDPROCEDURA);
        [OperationContract] List<WT.TipoEsameProcedura> LeggiTutto();
        [OperationContract] int LeggiTuttoCount();
        [OperationContract] WT.TipoEsameProcedura LeggiUltimaEntita();
        [OperationContract] bool Update(WT.TipoEsameProcedura o);
        [OperationContract] bool Insert(WT.TipoEsameProcedura o);
        [OperationContract] bool Delete(WT.TipoEsameProcedura o);
        [OperationContract] bool DeleteProcedura(int IDPROCEDURA);
    }

    public class ServizioTipoEsameProcedura : IServizioTipoEsameProcedura
    {
        readonly DMTipoEsameProceduraLocal DML = new DMTipoEsameProceduraLocal();

        static List<WT.TipoEsameProcedura> In(List<E.TipoEsameProcedura> l) { return ServerWorkstation.Lista<E.TipoEsameProcedura, WT.TipoEsameProcedura>(l, DMTipoEsameProcedura.ConvertiInWebService); }

        public WT.TipoEsameProcedura Leggi1(int IDESAMEPROCEDURA) { return DMTipoEsameProcedura.ConvertiInWebService(DML.Leggi1(IDESAMEPROCEDURA)); }
        public List<WT.TipoEsameProcedura> LeggiProcedura(int IDPROCEDURA) { return In(DML.LeggiProcedura(IDPROCEDURA)); }
        public int LeggiProceduraCount(int IDPROCEDURA) { return DML.LeggiProceduraCount(IDPROCEDURA); }
        public List<WT.TipoEsameProcedura> LeggiTutto() { return In(DML.LeggiTutto()); }
        public int LeggiTuttoCount() { return DML.LeggiTuttoCount(); }
        public WT.TipoEsameProcedura LeggiUltimaEntita() { return DMTipoEsameProcedura.ConvertiInWebService(DML.LeggiUltimaEntita()); }
        public bool Update(WT.TipoEsameProcedura o) { return DML.Update(DMTipoEsameProcedura.ConvertiDaWebService(o)); }
        public bool Insert(WT.TipoEsameProcedura o) { return DML.Insert(DMTipoEsameProcedura.ConvertiDaWebService(o)); }
        public bool Delete(WT.TipoEsameProcedura o) { return DML.Delete(DMTipoEsameProcedura.ConvertiDaWebService(o)); }
        public bool DeleteProcedura(int IDPROCEDURA) { return DML.DeleteProcedura(IDPROCEDURA); }
    }
}
