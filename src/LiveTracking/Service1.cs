// Client proxy of the hand-history server's web service (SOAP 1.1, document/literal).
using System.ComponentModel;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Launcher.LiveTracking
{
    /// <summary>
    /// SoapHttpClientProtocol does the HTTP and XML work: each method passes its arguments to
    /// Invoke, which blocks until the reply arrives and throws SoapException when the server
    /// returns a fault.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        public Service1()
        {
            // The endpoint is read from the config file's appSettings when the proxy is built;
            // assigning Url afterward redirects only this instance.
            Url = ConfigurationManager.AppSettings["Launcher_LiveTracking_Service1"];
        }

        [SoapDocumentMethod("http://tempuri.org/Today3", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Today3(string id, string key)
        {
            // Invoke returns the reply values with the return value first, so element 0 is the
            // string result.
            return (string)Invoke("Today3", new object[] { id, key })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Auth", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public long Auth(string mail, string file, string key)
        {
            // Element 0 is a boxed long, since the serializer reads the reply using this method's
            // long return type.
            return (long)Invoke("Auth", new object[] { mail, file, key })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Tracking_FileList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Tracking_FileList(string id, string key)
        {
            return (string)Invoke("Tracking_FileList", new object[] { id, key })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Tracking_DownloadFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Tracking_DownloadFile(string line, string key)
        {
            return (string)Invoke("Tracking_DownloadFile", new object[] { line, key })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Tracking_SetTimeStamp", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Tracking_SetTimeStamp(string id, string key)
        {
            // With no return value the reply is still awaited, so a server fault surfaces here as
            // an exception.
            Invoke("Tracking_SetTimeStamp", new object[] { id, key });
        }

        [SoapDocumentMethod("http://tempuri.org/Tracking_Log", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Tracking_Log(string table, int room, string key)
        {
            // Invoke matches the array to the parameters by position, so the order table, room,
            // key must follow the method signature.
            Invoke("Tracking_Log", new object[] { table, room, key });
        }
    }
}
