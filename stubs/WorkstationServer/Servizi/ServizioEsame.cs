// Stand-in for the workstation's platform-exam service (proxy ValbeFen.Core/src/WebServiceEsame): the operations DMEsame
// calls, done on the SQLite file by DMEsameLocal.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using W = ValbeFen.WebServiceEsame;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceEsame", Namespace = Spazi.ValbeFen)]
    public interface IServizioEsame
    {
        [OperationContract] W.Esame Leggi1(int IDPAZIENTE, int IDESAME);
        [OperationContract] W.Esame LeggiPrimoEsame(int IDPAZIENTE);
        [OperationContract] W.Esame LeggiUltimoEsamePaziente(int IDPAZIENTE);
        [OperationContract] List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA);
        [OperationContract] W.Esame LeggiPazienteEsameData(DateTime data, int IDPAZIENTE);
        [OperationContract] List<W.Esame> LeggiPazienteEsameData1(DateTime dtDa, DateTime dtA, int IDPAZIENTE);
        [OperationContract] List<W.Esame> LeggiTutto();
        [OperationContract] List<W.Esame> LeggiTutto1(int IDPAZIENTE);
        [OperationContract] List<W.Esame> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset);
        [OperationContract] int LeggiTuttoCount();
        [OperationContract] int LeggiTuttoCount1(int IDPAZIENTE);
        [OperationContract] List<W.Esame> LeggiEsamiUtente(int IDUTENTE);
        [OperationContract] int LeggiEsamiUtenteCount(int IDUTENTE);
        [OperationContract] W.Esame CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default);
        [OperationContract] W.Esame CreaNuovoEsame(W.Esame es);
        [OperationContract] bool Update(W.Esame o);
        [OperationContract] bool Insert(W.Esame o);
        [OperationContract] bool Delete(W.Esame o);
        [OperationContract] bool DeleteEsamiPaziente(int IDPAZIENTE);
        [OperationContract] bool ExecuteVACUUM();
    }

    public class ServizioEsame : IServizioEsame
    {
        readonly DMEsameLocal DML = new DMEsameLocal();

        static W.Esame In(E.Esame e) { return DMEsame.ConvertiInWebService(e); }
        static List<W.Esame> In(List<E.Esame> l) { return ServerWorkstation.Lista<E.Esame, W.Esame>(l, DMEsame.ConvertiInWebService); }
        static E.Esame Da(W.Esame e) { return DMEsame.ConvertiDaWebService(e); }

        public W.Esame Leggi1(int IDPAZIENTE, int IDESAME) { return In(DML.Leggi1(IDPAZIENTE, IDESAME)); }
        public W.Esame LeggiPrimoEsame(int IDPAZIENTE) { return In(DML.LeggiPrimoEsame(IDPAZIENTE)); }
        public W.Esame LeggiUltimoEsamePaziente(int IDPAZIENTE) { return In(DML.LeggiUltimoEsamePaziente(IDPAZIENTE)); }
        public List<int> LeggiPazientiEsami(DateTime dtDa, DateTime dtA) { return DML.LeggiPazientiEsami(dtDa, dtA); }
        public W.Esame LeggiPazienteEsameData(DateTime data, int IDPAZIENTE) { return In(DML.LeggiPazienteEsameData(data, IDPAZIENTE)); }
        public List<W.Esame> LeggiPazienteEsameData1(DateTime dtDa, DateTime dtA, int IDPAZIENTE) { return In(DML.LeggiPazienteEsameData(dtDa, dtA, IDPAZIENTE)); }
        public List<W.Esame> LeggiTutto() { return In(DML.LeggiTutto()); }
        public List<W.Esame> LeggiTutto1(int IDPAZIENTE) { return In(DML.LeggiTutto(IDPAZIENTE)); }
        public List<W.Esame> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset) { return In(DML.LeggiUltimiEsami(IDPAZIENTE, limit, offset)); }
        public int LeggiTuttoCount() { return DML.LeggiTuttoCount(); }
        public int LeggiTuttoCount1(int IDPAZIENTE) { return DML.LeggiTuttoCount(IDPAZIENTE); }
        public List<W.Esame> LeggiEsamiUtente(int IDUTENTE) { return In(DML.LeggiEsamiUtente(IDUTENTE)); }
        public int LeggiEsamiUtenteCount(int IDUTENTE) { return DML.LeggiEsamiUtenteCount(IDUTENTE); }
        public W.Esame CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default) { return In(DML.CreaNuovoEsameIstanza(IDSTUDIO, IDPAZIENTE, Durata_default)); }
        public W.Esame CreaNuovoEsame(W.Esame es) { return In(DML.CreaNuovoEsame(Da(es))); }
        public bool Update(W.Esame o) { return DML.Update(Da(o)); }
        public bool Insert(W.Esame o) { return DML.Insert(Da(o)); }
        public bool Delete(W.Esame o) { return DML.Delete(Da(o)); }
        public bool DeleteEsamiPaziente(int IDPAZIENTE) { return DML.DeleteEsamiPaziente(IDPAZIENTE); }
        public bool ExecuteVACUUM() { return DML.ExecuteVACUUM(); }
    }
}
