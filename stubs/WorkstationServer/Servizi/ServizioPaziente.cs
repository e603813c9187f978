// Stand-in for the workstation's patient service (proxy ValbeFen.Core/src/WebServicePaziente): the operations DMPaziente
// calls, done on the SQLite file by DMPazienteLocal.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using W = ValbeFen.WebServicePaziente;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServicePaziente", Namespace = Spazi.ClinicRecords)]
    public interface IServizioPaziente
    {
        [OperationContract] W.Paziente LeggiUltimoPaziente();
        [OperationContract] W.Paziente LeggiUltimoPaziente1(int IDUTENTE);
        [OperationContract] W.Paziente LeggiCognomeNome(int IDUTENTE, string cognome, string nome, DateTime DataNascita);
        [OperationContract] List<W.Paziente> LeggiCercaCognome(string cognome);
        [OperationContract] List<W.Paziente> LeggiCercaCognome1(int IDUTENTE, string cognome);
        [OperationContract] List<W.Paziente> LeggiCercaCognome2(int IDUTENTE, string cognome, int Canale);
        [OperationContract] List<W.Paziente> LeggiCercaCognome3(int IDUTENTE, string cognome, int Canale, List<int> ListaPazientiIN);
        [OperationContract] List<W.Paziente> LeggiCercaCognome4(int IDUTENTE, string cognomeDa, string cognomeA);
        [OperationContract] W.Paziente Leggi1(int IDPAZIENTE);
        [OperationContract] W.Paziente Leggi11(int IDUTENTE, int IDPAZIENTE);
        [OperationContract] W.Paziente Leggi12(int IDUTENTE, int IDPAZIENTE, int Canale);
        [OperationContract] List<W.Paziente> LeggiTutto();
        [OperationContract] List<W.Paziente> LeggiTutto1(int IDUTENTE);
        [OperationContract] List<W.Paziente> LeggiTutto2(int IDUTENTE, int Canale);
        [OperationContract] List<W.Paziente> LeggiTutto3(int IDUTENTE, int Canale, List<int> ListaPazientiIN);
        [OperationContract] int LeggiTuttoCount();
        [OperationContract] int LeggiTuttoCount1(int IDUTENTE);
        [OperationContract] bool UpdateAnamnesi(W.Paziente o);
        [OperationContract] bool UpdateUltimoEsame(W.Paziente o);
        [OperationContract] bool Update(W.Paziente o);
        [OperationContract] bool Insert(W.Paziente o);
        [OperationContract] bool Delete(W.Paziente o);
        [OperationContract] bool DeletePazientiUtente(int IDUTENTE);
    }

    public class ServizioPaziente : IServizioPaziente
    {
        readonly DMPazienteLocal DML = new DMPazienteLocal();

        static W.Paziente In(E.Paziente p) { return DMPaziente.ConvertiInWebService(p); }
        static List<W.Paziente> In(List<E.Paziente> l) { return ServerWorkstation.Lista<E.Paziente, W.Paziente>(l, DMPaziente.ConvertiInWebService); }
        static E.Paziente Da(W.Paziente p) { return DMPaziente.ConvertiDaWebService(p); }

        public W.Paziente LeggiUltimoPaziente() { return In(DML.LeggiUltimoPaziente()); }
        public W.Paziente LeggiUltimoPaziente1(int IDUTENTE) { return In(DML.LeggiUltimoPaziente(IDUTENTE)); }
        public W.Paziente LeggiCognomeNome(int IDUTENTE, string cognome, string nome, DateTime DataNascita) { return In(DML.LeggiCognomeNome(IDUTENTE, cognome, nome, DataNascita)); }
        public List<W.Paziente> LeggiCercaCognome(string cognome) { return In(DML.LeggiCercaCognome(cognome)); }
        public List<W.Paziente> LeggiCercaCognome1(int IDUTENTE, string cognome) { return In(DML.LeggiCercaCognome(IDUTENTE, cognome)); }
        public List<W.Paziente> LeggiCercaCognome2(int IDUTENTE, string cognome, int Canale) { return In(DML.LeggiCercaCognome(IDUTENTE, cognome, Canale)); }
        public List<W.Paziente> LeggiCercaCognome3(int IDUTENTE, string cognome, int Canale, List<int> ListaPazientiIN) { return In(DML.LeggiCercaCognome(IDUTENTE, cognome, Canale, ListaPazientiIN)); }
        public List<W.Paziente> LeggiCercaCognome4(int IDUTENTE, string cognomeDa, string cognomeA) { return In(DML.LeggiCercaCognome(IDUTENTE, cognomeDa, cognomeA)); }
        public W.Paziente Leggi1(int IDPAZIENTE) { return In(DML.Leggi1(IDPAZIENTE)); }
        public W.Paziente Leggi11(int IDUTENTE, int IDPAZIENTE) { return In(DML.Leggi1(IDUTENTE, IDPAZIENTE)); }
        public W.Paziente Leggi12(int IDUTENTE, int IDPAZIENTE, int Canale) { return In(DML.Leggi1(IDUTENTE, IDPAZIENTE, Canale)); }
        public List<W.Paziente> LeggiTutto() { return In(DML.LeggiTutto()); }
        public List<W.Paziente> LeggiTutto1(int IDUTENTE) { return In(DML.LeggiTutto(IDUTENTE)); }
        public List<W.Paziente> LeggiTutto2(int IDUTENTE, int Canale) { return In(DML.LeggiTutto(IDUTENTE, Canale)); }
        public List<W.Paziente> LeggiTutto3(int IDUTENTE, int Canale, List<int> ListaPazientiIN) { return In(DML.LeggiTutto(IDUTENTE, Canale, ListaPazientiIN)); }
        public int LeggiTuttoCount() { return DML.LeggiTuttoCount(); }
        public int LeggiTuttoCount1(int IDUTENTE) { return DML.LeggiTuttoCount(IDUTENTE); }
        public bool UpdateAnamnesi(W.Paziente o) { return DML.UpdateAnamnesi(Da(o)); }
        public bool UpdateUltimoEsame(W.Paziente o) { return DML.UpdateUltimoEsame(Da(o)); }
        public bool Update(W.Paziente o) { return DML.Update(Da(o)); }
        public bool Insert(W.Paziente o) { return DML.Insert(Da(o)); }
        public bool Delete(W.Paziente o) { return DML.Delete(Da(o)); }
        public bool DeletePazientiUtente(int IDUTENTE) { return DML.DeletePazientiUtente(IDUTENTE); }
    }
}
