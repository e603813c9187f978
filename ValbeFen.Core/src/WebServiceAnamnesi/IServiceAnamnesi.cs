namespace ValbeFen.WebServiceAnamnesi {
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.posture-service.example/service", ConfigurationName="WebServiceAnamnesi.IServiceAnamnesi")]
    public interface IServiceAnamnesi {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/Test", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/Leggi1", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/Leggi1Response")]
        Anamnesi Leggi1(int IDANAMNESI);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/LeggiPaziente", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/LeggiPazienteResponse")]
        System.Collections.Generic.List<Anamnesi> LeggiPaziente(int IDPAZIENTE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/LeggiPazienteSezione", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/LeggiPazienteSezioneResponse")]
        System.Collections.Generic.List<Anamnesi> LeggiPazienteSezione(int IDPAZIENTE, int IDSEZIONE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/Update", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/UpdateResponse")]
        bool Update(Anamnesi o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/Insert", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/InsertResponse")]
        bool Insert(Anamnesi o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/Delete", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/DeleteResponse")]
        bool Delete(Anamnesi o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/DeleteAnamnesiSezione", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/DeleteAnamnesiSezioneResponse")]
        bool DeleteAnamnesiSezione(int IDSEZIONE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesi/DeleteAnamnesiPaziente", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesi/DeleteAnamnesiPazienteResponse")]
        bool DeleteAnamnesiPaziente(int IDPAZIENTE);
    }
}
