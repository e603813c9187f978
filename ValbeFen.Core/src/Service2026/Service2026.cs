namespace ValbeFen.Service2026 {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HelloWorldRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorld", Namespace="http://localhost/", Order=0)]
        public HelloWorldRequestBody Body;
        
        public HelloWorldRequest() {
        }
        
        public HelloWorldRequest(HelloWorldRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class HelloWorldRequestBody {
        
        public HelloWorldRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HelloWorldResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorldResponse", Namespace="http://localhost/", Order=0)]
        public HelloWorldResponseBody Body;
        
        public HelloWorldResponse() {
        }
        
        public HelloWorldResponse(HelloWorldResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class HelloWorldResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string HelloWorldResult;
        
        public HelloWorldResponseBody() {
        }
        
        public HelloWorldResponseBody(string HelloWorldResult) {
            this.HelloWorldResult = HelloWorldResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDatiAziendaRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetDatiAziendaRequestBody Body;
        
        public GetDatiAziendaRequest() {
        }
        
        public GetDatiAziendaRequest(GetDatiAziendaRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetDatiAziendaRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Software;
        
        public GetDatiAziendaRequestBody() {
        }
        
        public GetDatiAziendaRequestBody(string Password, string Software) {
            this.Password = Password;
            this.Software = Software;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDatiAziendaResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetDatiAziendaResponseBody Body;
        
        public GetDatiAziendaResponse() {
        }
        
        public GetDatiAziendaResponse(GetDatiAziendaResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetDatiAziendaResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetDatiAziendaResult;
        
        public GetDatiAziendaResponseBody() {
        }
        
        public GetDatiAziendaResponseBody(string GetDatiAziendaResult) {
            this.GetDatiAziendaResult = GetDatiAziendaResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDatiSupportoRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetDatiSupportoRequestBody Body;
        
        public GetDatiSupportoRequest() {
        }
        
        public GetDatiSupportoRequest(GetDatiSupportoRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetDatiSupportoRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Software;
        
        public GetDatiSupportoRequestBody() {
        }
        
        public GetDatiSupportoRequestBody(string Password, string Software) {
            this.Password = Password;
            this.Software = Software;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDatiSupportoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetDatiSupportoResponseBody Body;
        
        public GetDatiSupportoResponse() {
        }
        
        public GetDatiSupportoResponse(GetDatiSupportoResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetDatiSupportoResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetDatiSupportoResult;
        
        public GetDatiSupportoResponseBody() {
        }
        
        public GetDatiSupportoResponseBody(string GetDatiSupportoResult) {
            this.GetDatiSupportoResult = GetDatiSupportoResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetUrlAITecnicaRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetUrlAITecnicaRequestBody Body;
        
        public GetUrlAITecnicaRequest() {
        }
        
        public GetUrlAITecnicaRequest(GetUrlAITecnicaRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetUrlAITecnicaRequestBody {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetUrlAITecnicaResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetUrlAITecnicaResponseBody Body;
        
        public GetUrlAITecnicaResponse() {
        }
        
        public GetUrlAITecnicaResponse(GetUrlAITecnicaResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetUrlAITecnicaResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetUrlAITecnicaResult;
        
        public GetUrlAITecnicaResponseBody() {
        }
        
        public GetUrlAITecnicaResponseBody(string GetUrlAITecnicaResult) {
            this.GetUrlAITecnicaResult = GetUrlAITecnicaResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDatiStudioRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetDatiStudioRequestBody Body;
        
        public GetDatiStudioRequest() {
        }
        
        public GetDatiStudioRequest(GetDatiStudioRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetDatiStudioRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ProgressivoStudio;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public int AggiungiData;
        
        public GetDatiStudioRequestBody() {
        }
        
        public GetDatiStudioRequestBody(string Password, string ProgressivoStudio, int AggiungiData) {
            this.Password = Password;
            this.ProgressivoStudio = ProgressivoStudio;
            this.AggiungiData = AggiungiData;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDatiStudioResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://localhost/", Order=0)]
        public GetDatiStudioResponseBody Body;
        
        public GetDatiStudioResponse() {
        }
        
        public GetDatiStudioResponse(GetDatiStudioResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/")]
    public partial class GetDatiStudioResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetDatiStudioResult;
        
        public GetDatiStudioResponseBody() {
        }
        
        public GetDatiStudioResponseBody(string GetDatiStudioResult) {
            this.GetDatiStudioResult = GetDatiStudioResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://localhost/", ConfigurationName="Service2026.Servizio2026Soap")]
    public interface Servizio2026Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/HelloWorld", ReplyAction="*")]
        HelloWorldResponse HelloWorld(HelloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/HelloWorld", ReplyAction="*")]
        System.Threading.Tasks.Task<HelloWorldResponse> HelloWorldAsync(HelloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetDatiAzienda", ReplyAction="*")]
        GetDatiAziendaResponse GetDatiAzienda(GetDatiAziendaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetDatiAzienda", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDatiAziendaResponse> GetDatiAziendaAsync(GetDatiAziendaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetDatiSupporto", ReplyAction="*")]
        GetDatiSupportoResponse GetDatiSupporto(GetDatiSupportoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetDatiSupporto", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDatiSupportoResponse> GetDatiSupportoAsync(GetDatiSupportoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetUrlAITecnica", ReplyAction="*")]
        GetUrlAITecnicaResponse GetUrlAITecnica(GetUrlAITecnicaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetUrlAITecnica", ReplyAction="*")]
        System.Threading.Tasks.Task<GetUrlAITecnicaResponse> GetUrlAITecnicaAsync(GetUrlAITecnicaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetDatiStudio", ReplyAction="*")]
        GetDatiStudioResponse GetDatiStudio(GetDatiStudioRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/GetDatiStudio", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDatiStudioResponse> GetDatiStudioAsync(GetDatiStudioRequest request);
    }
}
