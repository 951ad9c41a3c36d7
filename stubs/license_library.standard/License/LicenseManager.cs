// Stand-in for the outside licence client license_library.standard (see Main.cs).
using System.Net;
using System.Text;
using license_library.standard.Models.Exceptions;
using license_library.standard.Models.License;
using Newtonsoft.Json;

namespace license_library.standard.License
{
    public static class LicenseManager
    {
        /// <summary>
        /// POSTs the credentials, family, product and session as JSON to the endpoint. HTTP 401
        /// throws UsuarioSenhaInvalidoException; a 2xx answer is read as the result; any other
        /// failure propagates.
        /// </summary>
        public static LicenseValidationResult Validar(LicenseValidationParamter parametro, SessionParameter sessao)
        {
            string corpo = JsonConvert.SerializeObject(new
            {
                Cnpj = Main.Cnpj,
                AccessKey = Main.AccessKey,
                parametro.Familia,
                parametro.Produto,
                Session = sessao
            });

            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                try
                {
                    return JsonConvert.DeserializeObject<LicenseValidationResult>(client.UploadString(Main.EndpointUri, corpo));
                }
                catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new UsuarioSenhaInvalidoException();
                }
            }
        }
    }
}
