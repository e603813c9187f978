namespace ValbeFen.WebServiceEsame {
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
}


namespace ValbeFen.WebServiceEsame {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.valbeFen.com/service", ConfigurationName="WebServiceEsame.IServiceEsame")]
    public interface IServiceEsame {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/Test", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/Leggi1", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/Leggi1Response")]
        ValbeFen.WebServiceEsame.Esame Leggi1(int IDPAZIENTE, int IDESAME);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiPrimoEsame", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiPrimoEsameResponse")]
        ValbeFen.WebServiceEsame.Esame LeggiPrimoEsame(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiUltimoEsamePaziente", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiUltimoEsamePazienteRespons" +
            "e")]
        ValbeFen.WebServiceEsame.Esame LeggiUltimoEsamePaziente(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiPazientiEsami", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiPazientiEsamiResponse")]
        System.Collections.Generic.List<int> LeggiPazientiEsami(System.DateTime dtDa, System.DateTime dtA);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiPazienteEsameData", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiPazienteEsameDataResponse" +
            "")]
        ValbeFen.WebServiceEsame.Esame LeggiPazienteEsameData(System.DateTime data, int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiPazienteEsameData1", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiPazienteEsameData1Respons" +
            "e")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiPazienteEsameData1(System.DateTime dtDa, System.DateTime dtA, int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiTutto", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiTuttoResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiTutto();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiTutto1", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiTutto1Response")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiTutto1(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiUltimiEsami", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiUltimiEsamiResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiUltimiEsami(int IDPAZIENTE, int limit, int offset);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiTuttoCount", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiTuttoCountResponse")]
        int LeggiTuttoCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiTuttoCount1", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiTuttoCount1Response")]
        int LeggiTuttoCount1(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiEsamiUtente", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiEsamiUtenteResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceEsame.Esame> LeggiEsamiUtente(int IDUTENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/LeggiEsamiUtenteCount", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/LeggiEsamiUtenteCountResponse")]
        int LeggiEsamiUtenteCount(int IDUTENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/CreaNuovoEsameIstanza", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/CreaNuovoEsameIstanzaRespons" +
            "e")]
        ValbeFen.WebServiceEsame.Esame CreaNuovoEsameIstanza(int IDSTUDIO, int IDPAZIENTE, int Durata_default);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/CreaNuovoEsame", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/CreaNuovoEsameResponse")]
        ValbeFen.WebServiceEsame.Esame CreaNuovoEsame(ValbeFen.WebServiceEsame.Esame es);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/Update", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/UpdateResponse")]
        bool Update(ValbeFen.WebServiceEsame.Esame o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/Insert", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/InsertResponse")]
        bool Insert(ValbeFen.WebServiceEsame.Esame o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/Delete", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/DeleteResponse")]
        bool Delete(ValbeFen.WebServiceEsame.Esame o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/DeleteEsamiPaziente", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/DeleteEsamiPazienteResponse" +
            "")]
        bool DeleteEsamiPaziente(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceEsame/ExecuteVACUUM", ReplyAction="http://www.valbeFen.com/service/IServiceEsame/ExecuteVACUUMResponse")]
        bool ExecuteVACUUM();
    }
}
