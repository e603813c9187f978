namespace ValbeFen.WebServiceEsameBio {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonoPodalicoEnum", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public enum MonoPodalicoEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Entrambi = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sinistra = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Destra = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EsameBioEnum", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public enum EsameBioEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Postura = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ovali = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpiraleOraria = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpiraleAntiOraria = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabirintoOrario = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabirintoAntiOrario = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PosizioneAutomatica = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PosizioneManuale = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EsameStatoEnum", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public enum EsameStatoEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InAttesa = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InCorso = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Interrotto = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completato = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CompletatoConErrori = 11,
    }
}


namespace ValbeFen.WebServiceEsameBio {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.valbeFen.com/service", ConfigurationName="WebServiceEsameBio.IServiceEsameBio")]
    public interface IServiceEsameBio {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/Test", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/Leggi1", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/Leggi1Response")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory Leggi1(int IDPAZIENTE, int IDESAMEBIO);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPrimoEsame", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPrimoEsameResponse")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory LeggiPrimoEsame(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiUltimoEsamePaziente", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiUltimoEsamePazienteRespons" +
            "e")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory LeggiUltimoEsamePaziente(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPazientiEsami", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPazientiEsamiResponse")]
        System.Collections.Generic.List<int> LeggiPazientiEsami(System.DateTime dtDa, System.DateTime dtA);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPazienteEsameData", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPazienteEsameDataRespo" +
            "nse")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory LeggiPazienteEsameData(System.DateTime data, int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPazienteEsameData1", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiPazienteEsameData1Resp" +
            "onse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.EsameBio_Factory> LeggiPazienteEsameData1(System.DateTime dtDa, System.DateTime dtA, int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTutto", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTuttoResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.EsameBio_Factory> LeggiTutto();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTutto1", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTutto1Response")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.EsameBio_Factory> LeggiTutto1(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiUltimiEsami", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiUltimiEsamiResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.EsameBio_Factory> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTuttoCount", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTuttoCountResponse")]
        int LeggiTuttoCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTuttoCount1", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiTuttoCount1Response")]
        int LeggiTuttoCount1(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiEsamiUtente", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiEsamiUtenteResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsameBio.EsameBio_Factory> LeggiEsamiUtente(int IDUTENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/LeggiEsamiUtenteCount", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/LeggiEsamiUtenteCountRespon" +
            "se")]
        int LeggiEsamiUtenteCount(int IDUTENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/CreaNuovoEsameIstanza", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/CreaNuovoEsameIstanzaRespo" +
            "nse")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default, ValbeFen.WebServiceEsameBio.EsameBioEnum TipoEsameBio);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/CreaNuovoEsameIstanza1", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/CreaNuovoEsameIstanza1Res" +
            "ponse")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory CreaNuovoEsameIstanza1(int IDSTUDIO, int IDPAZIENTE, int Durata_default, string CODESAME);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/CreaNuovoEsame", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/CreaNuovoEsameResponse")]
        ValbeFen.WebServiceEsameBio.EsameBio_Factory CreaNuovoEsame(ValbeFen.WebServiceEsameBio.EsameBio_Factory es);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/Update", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/UpdateResponse")]
        bool Update(ValbeFen.WebServiceEsameBio.EsameBio_Factory o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/Insert", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/InsertResponse")]
        bool Insert(ValbeFen.WebServiceEsameBio.EsameBio_Factory o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/Delete", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/DeleteResponse")]
        bool Delete(ValbeFen.WebServiceEsameBio.EsameBio_Factory o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/DeleteEsamiPaziente", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/DeleteEsamiPazienteResp" +
            "onse")]
        bool DeleteEsamiPaziente(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsameBio/ExecuteVACUUM", ReplyAction="http://www.valbeFen.com/service/IServiceEsameBio/ExecuteVACUUMResponse")]
        bool ExecuteVACUUM();
    }
}
