/*
 * Calls the Sivetel HTTP service, appending each endpoint name to the base address given to the
 * constructor. Every method posts multipart form data with the account, user and password from the
 * Sivetel object plus a fixed session cookie, building a new RestClient for each call. Only a 2xx
 * body is kept; otherwise the empty text is what gets parsed. Balance and reservation replies are
 * parsed as ObjSivetel and fall back to the Productos_ServiciosSivetel shape to recover error
 * fields, while the product, service and processing calls parse once with no fallback.
 */
using RestSharp.Authenticators;
using RestSharp;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using Newtonsoft.Json;

using System.Net.Http.Headers;
using SistemaVentasWPF.cNegocio.Modelos;
using System;
using System.Threading.Tasks;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    /// <summary>
    /// The instance holds only the base address and the logger, so calls share no request state.
    /// </summary>
    public class SivetelServices : ISivetelServices
    {
        //Clase para registrar en un log los errores
        RegistroLogs registroLogs = new RegistroLogs();
        //Direccion base para el URL
        string BASE_URL = "";

        /// <summary>
        /// Constructor de la clases
        /// </summary>
        /// <param name="base_url"></param>
        public SivetelServices(string base_url)
        {
            // Stored as given. Endpoint names such as consultarSaldos are appended with no
            // separator, so base_url must end with a slash.
            BASE_URL = base_url;
        }

        /// <summary>
        /// The client is created before the try, so an exception from building it reaches the
        /// caller instead of being logged.
        /// </summary>
        public async Task<ObjSivetel> ConsultarSaldos(Sivetel sivetel)
        {
            string url = BASE_URL + $"consultarSaldos";
            var client = new RestClient(url);
            // Created up front so the catch has an object to fill: when parsing throws, the
            // assignment below never happens and this instance is returned.
            ObjSivetel respuesta = new ObjSivetel();
            string content = "";
            try
            {
                var request = new RestRequest(url, Method.Post);
                request.AddHeader("Cookie", "svt_session=SESSION_PLACEHOLDER");
                // Forces multipart/form-data even though only plain fields are sent.
                request.AlwaysMultipartFormData = true;
                request.AddParameter("cuenta", sivetel.Cuenta);
                request.AddParameter("usuario", sivetel.Usuario);
                request.AddParameter("password", sivetel.Pass);
                RestResponse response = await client.ExecuteAsync(request);
                if (response.IsSuccessful)
                {
                    content = response.Content;
                }
                respuesta = JsonConvert.DeserializeObject<ObjSivetel>(content);
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());

                // Re-parses the same text in the product-list shape to copy its error and message.
                // If this second parse also throws, the exception leaves the method without being
                // logged.
                Productos_ServiciosSivetel productos = JsonConvert.DeserializeObject<Productos_ServiciosSivetel>(content);

                if (productos != null)
                {
                    respuesta.error = productos.error;
                    respuesta.message = productos.message;
                }
            }



            return respuesta;
        }

        /// <summary>
        /// There is no try here, so a parse failure reaches the caller. RestSharp's ExecuteAsync
        /// reports transport errors through the response rather than throwing, and such a response
        /// counts as unsuccessful.
        /// </summary>
        public async Task<Productos_ServiciosSivetel> ObtenerProductos(Sivetel sivetel)
        {
            string url = BASE_URL + $"obtenerProductos";
            var client = new RestClient(url);
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Cookie", "svt_session=SESSION_PLACEHOLDER");
            request.AlwaysMultipartFormData = true;
            request.AddParameter("cuenta", sivetel.Cuenta);
            request.AddParameter("usuario", sivetel.Usuario);
            request.AddParameter("password", sivetel.Pass);
            RestResponse response = await client.ExecuteAsync(request);
            string content = "";
            if (response.IsSuccessful)
            {
                content = response.Content;
            }
            Productos_ServiciosSivetel respuesta = JsonConvert.DeserializeObject<Productos_ServiciosSivetel>(content);

            return respuesta;
        }

        /// <summary>
        /// Sends the same request as ObtenerProductos to obtenerServicios and parses the reply into
        /// the same type.
        /// </summary>
        public async Task<Productos_ServiciosSivetel> ObtenerServicios(Sivetel sivetel)
        {
            string url = BASE_URL + $"obtenerServicios";
            var client = new RestClient(url);
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Cookie", "svt_session=SESSION_PLACEHOLDER");
            request.AlwaysMultipartFormData = true;
            request.AddParameter("cuenta", sivetel.Cuenta);
            request.AddParameter("usuario", sivetel.Usuario);
            request.AddParameter("password", sivetel.Pass);
            RestResponse response = await client.ExecuteAsync(request);
            string content = "";
            if (response.IsSuccessful)
            {
                content = response.Content;
            }
            Productos_ServiciosSivetel respuesta = JsonConvert.DeserializeObject<Productos_ServiciosSivetel>(content);

            return respuesta;
        }

        /// <summary>
        /// Adds the caller's requestId as the requestid form field and parses the reply as
        /// ObjSivetel with no fallback.
        /// </summary>
        public async Task<ObjSivetel> ProcesarTransaccion(Sivetel sivetel, string requestId)
        {
            string url = BASE_URL + $"procesarTransaccion";
            var client = new RestClient(url);
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Cookie", "svt_session=SESSION_PLACEHOLDER");
            request.AlwaysMultipartFormData = true;
            request.AddParameter("cuenta", sivetel.Cuenta);
            request.AddParameter("usuario", sivetel.Usuario);
            request.AddParameter("password", sivetel.Pass);
            request.AddParameter("requestid", requestId);
            RestResponse response = await client.ExecuteAsync(request);
            string content = "";
            if (response.IsSuccessful)
            {
                content = response.Content;
            }
            ObjSivetel respuesta = JsonConvert.DeserializeObject<ObjSivetel>(content);

            return respuesta;
        }

        /// <summary>
        /// Chooses the form fields by numero: a non-empty numero sends numero and producto;
        /// otherwise the request sends monto, referencia and producto. Passing null for numero
        /// throws before any request is sent.
        /// </summary>
        public async Task<ObjSivetel> ReservarTransaccion(Sivetel sivetel, string producto, string referencia = "", string numero = "", string monto = "")
        {
            string url = BASE_URL + $"reservarTransaccion";
            var client = new RestClient(url);
            var request = new RestRequest(url, Method.Post);
            request.AddHeader("Cookie", "svt_session=SESSION_PLACEHOLDER");
            request.AlwaysMultipartFormData = true;
            request.AddParameter("cuenta", sivetel.Cuenta);
            request.AddParameter("usuario", sivetel.Usuario);
            request.AddParameter("password", sivetel.Pass);
            if (numero.Length > 0)
            {
                request.AddParameter("numero", numero);
                request.AddParameter("producto", producto);
            } else
            {
                request.AddParameter("monto", monto);
                request.AddParameter("referencia", referencia);
                request.AddParameter("producto", producto);
            }
            
            RestResponse response = await client.ExecuteAsync(request);
            string content = "";
            if (response.IsSuccessful)
            {
                content = response.Content;
            }
            
            // Stays the result when parsing throws, because the failed assignment leaves it in
            // place. The catch then copies error, message and status and sets data to a new Data.
            ObjSivetel respuesta = new ObjSivetel();
            try
            {
                respuesta = JsonConvert.DeserializeObject<ObjSivetel>(content);
            }catch
            {
                Productos_ServiciosSivetel productos = JsonConvert.DeserializeObject<Productos_ServiciosSivetel>(content);
                respuesta.error = productos.error;
                respuesta.message = productos.message;
                respuesta.status = productos.status;
                respuesta.data = new Data();
            }
            

            return respuesta;
        }


    }
}
