namespace ValbeFen.WebServiceAnamnesiSezione {
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.posture-service.example/service", ConfigurationName="WebServiceAnamnesiSezione.IServiceAnamnesiSezione")]
    public interface IServiceAnamnesiSezione {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiSezione/Test", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiSezione/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiSezione/Leggi1", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiSezione/Leggi1Response")]
        AnamnesiSezione Leggi1(int IDSEZIONE);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiSezione/LeggiTutto", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiSezione/LeggiTuttoResponse")]
        System.Collections.Generic.List<AnamnesiSezione> LeggiTutto();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiSezione/Update", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiSezione/UpdateResponse")]
        bool Update(AnamnesiSezione o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiSezione/Insert", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiSezione/InsertResponse")]
        bool Insert(AnamnesiSezione o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.posture-service.example/service/IServiceAnamnesiSezione/Delete", ReplyAction="http://www.posture-service.example/service/IServiceAnamnesiSezione/DeleteResponse")]
        bool Delete(AnamnesiSezione o);
    }
}
