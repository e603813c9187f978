namespace ValbeFen.Service2026
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Client of the Servizio2026 SOAP service. The one-argument calls build the message
    /// contracts of Service2026.cs: the argument goes into the body (language code as Software,
    /// studio id as ProgressivoStudio) together with Password.
    /// </summary>
    public partial class Servizio2026SoapClient : ClientBase<Servizio2026Soap>
    {
        /// <summary>
        /// Password sent in every request body. It is not part of this code: empty until the
        /// caller sets it.
        /// </summary>
        public static string Password = string.Empty;

        public Servizio2026SoapClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string GetDatiAzienda(string lingua)
        {
            GetDatiAziendaRequest req = new GetDatiAziendaRequest(new GetDatiAziendaRequestBody(Password, lingua));
            return base.Channel.GetDatiAzienda(req).Body.GetDatiAziendaResult;
        }

        public string GetDatiSupporto(string lingua)
        {
            GetDatiSupportoRequest req = new GetDatiSupportoRequest(new GetDatiSupportoRequestBody(Password, lingua));
            return base.Channel.GetDatiSupporto(req).Body.GetDatiSupportoResult;
        }

        public string GetUrlAITecnica()
        {
            GetUrlAITecnicaRequest req = new GetUrlAITecnicaRequest(new GetUrlAITecnicaRequestBody());
            return base.Channel.GetUrlAITecnica(req).Body.GetUrlAITecnicaResult;
        }

        public string GetDatiStudio(string idStudio)
        {
            GetDatiStudioRequest req = new GetDatiStudioRequest(new GetDatiStudioRequestBody(Password, idStudio, 0));
            return base.Channel.GetDatiStudio(req).Body.GetDatiStudioResult;
        }
    }
}
