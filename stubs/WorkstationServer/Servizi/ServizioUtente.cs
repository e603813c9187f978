// Stand-in for the workstation's user service (proxy ValbeFen.Core/src/WebServiceUtente): the operations DMUtente calls,
// done on the SQLite file by DMUtenteLocal.
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using W = ValbeFen.WebServiceUtente;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceUtente", Namespace = Spazi.ClinicRecords)]
    public interface IServizioUtente
    {
        [OperationContract] W.Utente Leggi1(int IDUTENTE);
        [OperationContract] W.Utente LeggiUltimoUtente();
        [OperationContract] W.Utente LeggiCercaUsername(string username);
        [OperationContract] List<W.Utente> LeggiTutto();
        [OperationContract] int LeggiTuttoCount();
        [OperationContract] bool UpdateUltimoAccesso(W.Utente o);
        [OperationContract] bool Update(W.Utente o);
        [OperationContract] bool Insert(W.Utente o);
        [OperationContract] bool Delete(W.Utente o);
    }

    public class ServizioUtente : IServizioUtente
    {
        readonly DMUtenteLocal DML = new DMUtenteLocal();

        static W.Utente In(E.Utente u) { return DMUtente.ConvertiInWebService(u); }
        static E.Utente Da(W.Utente u) { return DMUtente.ConvertiDaWebService(u); }

        public W.Utente Leggi1(int IDUTENTE) { return In(DML.Leggi1(IDUTENTE)); }
        public W.Utente LeggiUltimoUtente() { return In(DML.LeggiUltimoUtente()); }
        public W.Utente LeggiCercaUsername(string username) { return In(DML.LeggiCercaUsername(username)); }
        public List<W.Utente> LeggiTutto() { return ServerWorkstation.Lista<E.Utente, W.Utente>(DML.LeggiTutto(), DMUtente.ConvertiInWebService); }
        public int LeggiTuttoCount() { return DML.LeggiTuttoCount(); }
        public bool UpdateUltimoAccesso(W.Utente o) { return DML.UpdateUltimoAccesso(Da(o)); }
        public bool Update(W.Utente o) { return DML.Update(Da(o)); }
        public bool Insert(W.Utente o) { return DML.Insert(Da(o)); }
        public bool Delete(W.Utente o) { return DML.Delete(Da(o)); }
    }
}
