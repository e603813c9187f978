// Stand-in for the workstation's biofeedback-exam service (proxy ValbeFen.Core/src/WebServiceEsameBio): the operations
// DMEsameBio calls, done on the SQLite file by DMEsameBioLocal.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using W = ValbeFen.WebServiceEsameBio;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceEsameBio", Namespace = Spazi.ValbeFen)]
    public interface IServizioEsameBio
    {
        [OperationContract] W.EsameBio_Factory Leggi1(int IDPAZIENTE, int IDESAMEBIO);
        [OperationContract] W.EsameBio_Factory LeggiPrimoEsame(int IDPAZIENTE);
        [OperationContract] W.EsameBio_Factory LeggiUltimoEsamePaziente(int IDPAZIENTE);
        [OperationContract] List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA);
        [OperationContract] W.EsameBio_Factory LeggiPazienteEsameData(DateTime data, int IDPAZIENTE);
        [OperationContract] List<W.EsameBio_Factory> LeggiPazienteEsameData1(DateTime dtDa, DateTime dtA, int IDPAZIENTE);
        [OperationContract] List<W.EsameBio_Factory> LeggiTutto();
        [OperationContract] List<W.EsameBio_Factory> LeggiTutto1(int IDPAZIENTE);
        [OperationContract] List<W.EsameBio_Factory> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset);
        [OperationContract] int LeggiTuttoCount();
        [OperationContract] int LeggiTuttoCount1(int IDPAZIENTE);
        [OperationContract] List<W.EsameBio_Factory> LeggiEsamiUtente(int IDUTENTE);
        [OperationContract] int LeggiEsamiUtenteCount(int IDUTENTE);
        [OperationContract] W.EsameBio_Factory CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, W.EsameBioEnum TipoEsameBio);
        [OperationContract] W.EsameBio_Factory CreaNuovoEsameIstanza1(int IDSTUDIO, int IDPAZIENTE, int Durata_default, string CODESAME);
        [OperationContract] W.EsameBio_Factory CreaNuovoEsame(W.EsameBio_Factory es);
        [OperationContract] bool Update(W.EsameBio_Factory o);
        [OperationContract] bool Insert(W.EsameBio_Factory o);
        [OperationContract] bool Delete(W.EsameBio_Factory o);
        [OperationContract] bool DeleteEsamiPaziente(int IDPAZIENTE);
    }

    public class ServizioEsameBio : IServizioEsameBio
    {
        readonly DMEsameBioLocal DML = new DMEsameBioLocal();

        static W.EsameBio_Factory In(E.EsameBio e) { return DMEsameBio.ConvertiInWebService(e); }
        static List<W.EsameBio_Factory> In(List<E.EsameBio> l) { return ServerWorkstation.Lista<E.EsameBio, W.EsameBio_Factory>(l, DMEsameBio.ConvertiInWebService); }
        static E.EsameBio Da(W.EsameBio_Factory e) { return DMEsameBio.ConvertiDaWebService(e); }

        public W.EsameBio_Factory Leggi1(int IDPAZIENTE, int IDESAMEBIO) { return In(DML.Leggi1(IDPAZIENTE, IDESAMEBIO)); }
        public W.EsameBio_Factory LeggiPrimoEsame(int IDPAZIENTE) { return In(DML.LeggiPrimoEsame(IDPAZIENTE)); }
        public W.EsameBio_Factory LeggiUltimoEsamePaziente(int IDPAZIENTE) { return In(DML.LeggiUltimoEsamePaziente(IDPAZIENTE)); }
        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA) { return DML.LeggiPazientiEsami(dtDa, dtA); }
        public W.EsameBio_Factory LeggiPazienteEsameData(DateTime data, int IDPAZIENTE) { return In(DML.LeggiPazienteEsameData(data, IDPAZIENTE)); }
        public List<W.EsameBio_Factory> LeggiPazienteEsameData1(DateTime dtDa, DateTime dtA, int IDPAZIENTE) { return In(DML.LeggiPazienteEsameData(dtDa, dtA, IDPAZIENTE)); }
        public List<W.EsameBio_Factory> LeggiTutto() { return In(DML.LeggiTutto()); }
        public List<W.EsameBio_Factory> LeggiTutto1(int IDPAZIENTE) { return In(DML.LeggiTutto(IDPAZIENTE)); }
        public List<W.EsameBio_Factory> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset) { return In(DML.LeggiUltimiEsami(IDPAZIENTE, limit, offset)); }
        public int LeggiTuttoCount() { return DML.LeggiTuttoCount(); }
        public int LeggiTuttoCount1(int IDPAZIENTE) { return DML.LeggiTuttoCount(IDPAZIENTE); }
        public List<W.EsameBio_Factory> LeggiEsamiUtente(int IDUTENTE) { return In(DML.LeggiEsamiUtente(IDUTENTE)); }
        public int LeggiEsamiUtenteCount(int IDUTENTE) { return DML.LeggiEsamiUtenteCount(IDUTENTE); }
        public W.EsameBio_Factory CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, W.EsameBioEnum TipoEsameBio) { return In(DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, (E.EsameBioEnum)(int)TipoEsameBio)); }
        public W.EsameBio_Factory CreaNuovoEsameIstanza1(int IDSTUDIO, int IDPAZIENTE, int Durata_default, string CODESAME) { return In(DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default, CODESAME)); }
        public W.EsameBio_Factory CreaNuovoEsame(W.EsameBio_Factory es) { return In(DML.CreaNuovoEsame(Da(es))); }
        public bool Update(W.EsameBio_Factory o) { return DML.Update(Da(o)); }
        public bool Insert(W.EsameBio_Factory o) { return DML.Insert(Da(o)); }
        public bool Delete(W.EsameBio_Factory o) { return DML.Delete(Da(o)); }
        public bool DeleteEsamiPaziente(int IDPAZIENTE) { return DML.DeleteEsamiPaziente(IDPAZIENTE); }
    }
}
