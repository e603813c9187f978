namespace ValbeFen.WebServiceEsame {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EsameStatoEnum", Namespace="http://schemas.datacontract.org/2004/07/ValbeFen.Entita")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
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
