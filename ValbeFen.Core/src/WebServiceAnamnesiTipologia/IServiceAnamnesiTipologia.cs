namespace ValbeFen.WebServiceAnamnesiTipologia {
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.posture-service.example/service", ConfigurationName="WebServiceAnamnesiTipologia.IServiceAnamnesiTipologia")]
    public interface IServiceAnamnesiTipologia {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/Test", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/Leggi1", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/Leggi1Response")]
        AnamnesiTipologia Leggi1(string CODANAMNESI);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/LeggiTutto", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/LeggiTuttoResponse")]
        System.Collections.Generic.List<AnamnesiTipologia> LeggiTutto();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/CaricaTipologieAnamnesi", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/CaricaTipologieAnamnesiResponse")]
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AnamnesiTipologia>> CaricaTipologieAnamnesi(System.Collections.Generic.List<AnamnesiSezione> TutteSezioni);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/CaricaTipologieAnamnesiCod", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/CaricaTipologieAnamnesiCodResponse")]
        System.Collections.Generic.Dictionary<string, AnamnesiTipologia> CaricaTipologieAnamnesiCod(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<AnamnesiTipologia>> Dic);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/Update", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/UpdateResponse")]
        bool Update(AnamnesiTipologia o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/Insert", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/InsertResponse")]
        bool Insert(AnamnesiTipologia o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/Delete", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/DeleteResponse")]
        bool Delete(AnamnesiTipologia o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiTipologia/DeleteAnamnesiSezione", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiTipologia/DeleteAnamnesiSezioneResponse")]
        bool DeleteAnamnesiSezione(int IDSEZIONE);
    }
}
