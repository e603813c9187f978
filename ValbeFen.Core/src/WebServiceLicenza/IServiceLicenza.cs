namespace ValbeFen.WebServiceLicenza {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.valbeFen.com/service", ConfigurationName="WebServiceLicenza.IServiceLicenza")]
    public interface IServiceLicenza {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/Test", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/TestResponse")]
        string Test();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/Leggi1", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/Leggi1Response")]
        ValbeFen.WebServiceLicenza.Licenza Leggi1(int IDSTUDIO);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/LeggiTutto", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/LeggiTuttoResponse")]
        System.Collections.Generic.List<ValbeFen.WebServiceLicenza.Licenza> LeggiTutto();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/Update", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/UpdateResponse")]
        bool Update(ValbeFen.WebServiceLicenza.Licenza o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/UpdateProductKey", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/UpdateProductKeyRespo" +
            "nse")]
        bool UpdateProductKey(ValbeFen.WebServiceLicenza.Licenza o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/Insert", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/InsertResponse")]
        bool Insert(ValbeFen.WebServiceLicenza.Licenza o);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.valbeFen.com/service/IServiceLicenza/Delete", ReplyAction="http://www.valbeFen.com/service/IServiceLicenza/DeleteResponse")]
        bool Delete(ValbeFen.WebServiceLicenza.Licenza o);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenzaTipoEnum", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    public enum LicenzaTipoEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trial = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Full = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Client = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reader = 10,
    }
}
