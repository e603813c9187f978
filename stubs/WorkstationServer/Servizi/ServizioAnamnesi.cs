// Stand-in for the workstation's anamnesis services (proxies ValbeFen.Core/src/WebServiceAnamnesi, WebServiceAnamnesiSezione,
// WebServiceAnamnesiTipologia): the operations DMAnamnesi, DMAnamnesiSezione and DMAnamnesiTipologia call,
// done on the SQLite file by their DM*Local classes.
using System.Collections.Generic;
using System.ServiceModel;
using ValbeFen.Data;
using E = ValbeFen.Entita;
using WA = ValbeFen.WebServiceAnamnesi;
using WS = ValbeFen.WebServiceAnamnesiSezione;
using WT = ValbeFen.WebServiceAnamnesiTipologia;

namespace WorkstationServer
{
    [ServiceContract(Name = "IServiceAnamnesi", Namespace = Spazi.PostureService)]
    public interface IServizioAnamnesi
    {
        [OperationContract] WA.Anamnesi Leggi1(int IDANAMNESI);
        [OperationContract] List<WA.Anamnesi> LeggiPaziente(int IDPAZIENTE);
        [OperationContract] List<WA.Anamnesi> LeggiPazienteSezione(int IDPAZIENTE, int IDSEZIONE);
        [OperationContract] bool Update(WA.Anamnesi o);
        [OperationContract] bool Insert(WA.Anamnesi o);
        [OperationContract] bool Delete(WA.Anamnesi o);
        [OperationContract] bool DeleteAnamnesiSezione(int IDSEZIONE);
        [OperationContract] bool DeleteAnamnesiPaziente(int IDPAZIENTE);
    }

    public class ServizioAnamnesi : IServizioAnamnesi
    {
        readonly DMAnamnesiLocal DML = new DMAnamnesiLocal();

        static List<WA.Anamnesi> In(List<E.Anamnesi> l) { return ServerWorkstation.Lista<E.Anamnesi, WA.Anamnesi>(l, DMAnamnesi.ConvertiInWebService); }

        public WA.Anamnesi Leggi1(int IDANAMNESI) { return DMAnamnesi.ConvertiInWebService(DML.Leggi1(IDANAMNESI)); }
        public List<WA.Anamnesi> LeggiPaziente(int IDPAZIENTE) { return In(DML.LeggiPaziente(IDPAZIENTE)); }
        public List<WA.Anamnesi> LeggiPazienteSezione(int IDPAZIENTE, int IDSEZIONE) { return In(DML.LeggiPazienteSezione(IDPAZIENTE, IDSEZIONE)); }
        public bool Update(WA.Anamnesi o) { return DML.Update(DMAnamnesi.ConvertiDaWebService(o)); }
        public bool Insert(WA.Anamnesi o) { return DML.Insert(DMAnamnesi.ConvertiDaWebService(o)); }
        public bool Delete(WA.Anamnesi o) { return DML.Delete(DMAnamnesi.ConvertiDaWebService(o)); }
        public bool DeleteAnamnesiSezione(int IDSEZIONE) { return DML.DeleteAnamnesiSezione(IDSEZIONE); }
        public bool DeleteAnamnesiPaziente(int IDPAZIENTE) { return DML.DeleteAnamnesiPaziente(IDPAZIENTE); }
    }

    [ServiceContract(Name = "IServiceAnamnesiSezione", Namespace = Spazi.PostureService)]
    public interface IServizioAnamnesiSezione
    {
        [OperationContract] WS.AnamnesiSezione Leggi1(int IDSEZIONE);
        [OperationContract] List<WS.AnamnesiSezione> LeggiTutto();
        [OperationContract] bool Update(WS.AnamnesiSezione o);
        [OperationContract] bool Insert(WS.AnamnesiSezione o);
        [OperationContract] bool Delete(WS.AnamnesiSezione o);
    }

    public class ServizioAnamnesiSezione : IServizioAnamnesiSezione
    {
        readonly DMAnamnesiSezioneLocal DML = new DMAnamnesiSezioneLocal();

        public WS.AnamnesiSezione Leggi1(int IDSEZIONE) { return DMAnamnesiSezione.ConvertiInWebService(DML.Leggi1(IDSEZIONE)); }
        public List<WS.AnamnesiSezione> LeggiTutto() { return ServerWorkstation.Lista<E.AnamnesiSezione, WS.AnamnesiSezione>(DML.LeggiTutto(), DMAnamnesiSezione.ConvertiInWebService); }
        public bool Update(WS.AnamnesiSezione o) { return DML.Update(DMAnamnesiSezione.ConvertiDaWebService(o)); }
        public bool Insert(WS.AnamnesiSezione o) { return DML.Insert(DMAnamnesiSezione.ConvertiDaWebService(o)); }
        public bool Delete(WS.AnamnesiSezione o) { return DML.Delete(DMAnamnesiSezione.ConvertiDaWebService(o)); }
    }

    [ServiceContract(Name = "IServiceAnamnesiTipologia", Namespace = Spazi.PostureService)]
    public interface IServizioAnamnesiTipologia
    {
        [OperationContract] WT.AnamnesiTipologia Leggi1(string CODANAMNESI);
        [OperationContract] List<WT.AnamnesiTipologia> LeggiTutto();
        [OperationContract] bool Update(WT.AnamnesiTipologia o);
        [OperationContract] bool Insert(WT.AnamnesiTipologia o);
        [OperationContract] bool Delete(WT.AnamnesiTipologia o);
    }

    public class ServizioAnamnesiTipologia : IServizioAnamnesiTipologia
    {
        readonly DMAnamnesiTipologiaLocal DML = new DMAnamnesiTipologiaLocal();

        public WT.AnamnesiTipologia Leggi1(string CODANAMNESI) { return DMAnamnesiTipologia.ConvertiInWebService(DML.Leggi1(CODANAMNESI)); }
        public List<WT.AnamnesiTipologia> LeggiTutto() { return ServerWorkstation.Lista<E.AnamnesiTipologia, WT.AnamnesiTipologia>(DML.LeggiTutto(), DMAnamnesiTipologia.ConvertiInWebService); }
        public bool Update(WT.AnamnesiTipologia o) { return DML.Update(DMAnamnesiTipologia.ConvertiDaWebService(o)); }
        public bool Insert(WT.AnamnesiTipologia o) { return DML.Insert(DMAnamnesiTipologia.ConvertiDaWebService(o)); }
        public bool Delete(WT.AnamnesiTipologia o) { return DML.Delete(DMAnamnesiTipologia.ConvertiDaWebService(o)); }
    }
}
