namespace ValbeFen.WebServiceMuscolo {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.valbeFen.com/service", ConfigurationName="WebServiceMuscolo.IServiceMuscolo")]
    public interface IServiceMuscolo {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/Test", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/Leggi1", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/Leggi1Response")]
        ValbeFen.WebServiceMuscolo.Muscolo Leggi1(string Codice);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/LeggiTutto", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/LeggiTuttoResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceMuscolo.Muscolo> LeggiTutto();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/LeggiTuttoCount", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/LeggiTuttoCountResponse")]
        int LeggiTuttoCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/CaricaMuscoli", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/CaricaMuscoliResponse")]
        System.Collections.Generic.Dictionary<string, ValbeFen.WebServiceMuscolo.Muscolo> CaricaMuscoli();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/CaricaCateneMuscoli", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/CaricaCateneMuscoliRespons" +
            "e")]
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ValbeFen.WebServiceMuscolo.Muscolo>> CaricaCateneMuscoli();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/Update", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/UpdateResponse")]
        bool Update(ValbeFen.WebServiceMuscolo.Muscolo o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/Insert", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/InsertResponse")]
        bool Insert(ValbeFen.WebServiceMuscolo.Muscolo o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceMuscolo/Delete", ReplyAction="http://www.valbeFen.com/service/IServiceMuscolo/DeleteResponse")]
        bool Delete(ValbeFen.WebServiceMuscolo.Muscolo o);
    }
}
