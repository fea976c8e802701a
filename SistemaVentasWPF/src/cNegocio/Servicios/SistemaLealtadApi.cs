/*
 * Talks to the loyalty service over HTTP with RestSharp, building a new client and request for
 * each call from the base address in application settings. Every request except the three user
 * endpoints sends the bearer token kept in Properties.Settings.Default.tokenSistemaLealtad, which
 * is the only state the methods share. Inicio fills that token: it checks whether the business
 * account exists, registers it if not, and logs in if it does; Login is the only place that stores
 * a token. When a token call gets a 401, it clears and saves the token, starts Inicio without
 * waiting for it, and then fails, so only a later call can use the new token.
 */
using Newtonsoft.Json;
using RestSharp;
using SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    /// <summary>
    /// Clase para consumir la API de sistema de lealtad
    /// </summary>
    public class SistemaLealtadApi
    {
        //Clase para registrar en un log los errores
        private RegistroLogs registroLogs = new RegistroLogs();
        //Direccion base para el URL
        private string BASE_URL_LOCAL = "http://localhost:5024/";
        /// <summary>
        /// Read from settings once, when the instance is created. Endpoint paths such as cliente or
        /// negocio/nombre are appended with no separator, so the setting must end with a slash.
        /// </summary>
        private string BASE_URL = Properties.Settings.Default.urlSistemaLealtad;

        /// <summary>
        /// Constructor de SistemaLealtadApi
        /// </summary>
        public SistemaLealtadApi()
        {            
        }

        /// <summary>
        /// Gets a token only when none is saved. Because it is async void, callers cannot await it
        /// or see its exceptions, and the methods below that call it after a 401 throw before it
        /// finishes. The business name from settings is used as the account's correo.
        /// </summary>
        public async void Inicio()
        {
            if (string.IsNullOrEmpty(Properties.Settings.Default.tokenSistemaLealtad))
            {
                // ValidarUsuario returns false both when the account is missing and when the check
                // itself fails (transport error, 400, any other non-2xx), so either case leads to
                // a registration attempt. Registering does not log in, so the token stays empty
                // until a later Inicio reaches the Login branch.
                if (!await ValidarUsuario(new Modelos.SistemaLealtadApi.Login() { pass = "PASSWORD_PLACEHOLDER", correo = Properties.Settings.Default.NombreNegocio }))
                    await RegistrarUsuario(new Modelos.SistemaLealtadApi.RegistrarUsuario() { correo = Properties.Settings.Default.NombreNegocio, perfil = "NEGOCIO", pass = "PASSWORD_PLACEHOLDER" });
                else
                    await Login(new Modelos.SistemaLealtadApi.Login() { pass = "PASSWORD_PLACEHOLDER", correo = Properties.Settings.Default.NombreNegocio });
            }
        }



        /// <summary>
        /// Metodo para registrar un cliente
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<Cliente> RegistrarCliente(Cliente obj)
        {
            // The exceptions thrown inside this try, including the 401 one, are caught by the
            // catch below. The caller therefore only ever sees the generic registration error, and
            // the specific reason appears only in the log.
            try
            {
                // using var disposes the client when the method returns; each call builds its own
                // client.
                using var client = new RestClient(BASE_URL + $"cliente");
                var request = new RestRequest(BASE_URL + $"cliente", Method.Post);
                // The Cliente is serialized with Newtonsoft and sent as the raw JSON body.
                request.AddParameter("application/json", JsonConvert.SerializeObject(obj), ParameterType.RequestBody);
                // The token is read from settings at send time, so a token stored by a finished
                // Inicio is used without recreating this object.
                request.AddHeader("Authorization", $"Bearer {Properties.Settings.Default.tokenSistemaLealtad}");
                request.AddHeader("Accept", "*/*");
                request.AddHeader("Content-Type", "application/json");
                RestResponse response = await client.ExecutePostAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<Cliente>(response.Content);
                } else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // Clearing and saving the token first makes Inicio take its login path,
                    // because it does nothing while a token is saved. Inicio is not awaited, so
                    // the exception below is thrown while the new login may still be running.
                    Properties.Settings.Default.tokenSistemaLealtad = null;
                    Properties.Settings.Default.Save();
                    Inicio();
                    throw new Exception("Token vencido, se reintentará proximamente");
                } else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    throw new Exception("Petición incorrecta");
                }
                else
                {
                    // In this branch IsSuccessStatusCode is always False, so the message is
                    // "False" plus RestSharp's error text, which may be empty for a plain HTTP
                    // error status.
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                // Logs the specific message with the local time, then throws a fixed message with
                // no inner exception attached.
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                throw new Exception("Ocurrió un error al registrar al cliente");
            }
        }

        /// <summary>
        /// Metodo para buscar un cliente por su celular
        /// </summary>
        /// <param name="celular"></param>
        /// <returns></returns>
        public async Task<Cliente> BuscarClientePorCelular(string celular)
        {
            // Every failure here, including 401, an unknown number and transport errors, ends in
            // the catch and returns null. Callers cannot tell "not found" from "service
            // unavailable" except through the log.
            try
            {
                using var client = new RestClient(BASE_URL + $"cliente/celular");
                var request = new RestRequest(BASE_URL + $"cliente/celular", Method.Get);
                request.AddHeader("Authorization", $"Bearer {Properties.Settings.Default.tokenSistemaLealtad}");
                // For a GET, RestSharp sends this parameter as the query-string value celular.
                request.AddParameter("celular", celular);
                RestResponse response = await client.ExecuteGetAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<Cliente>(response.Content);
                } else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized){
                    Properties.Settings.Default.tokenSistemaLealtad = null;
                    Properties.Settings.Default.Save();
                    Inicio();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                return null;
            }
        }

        /// <summary>
        /// Metodo para registrar una transaccion
        /// </summary>
        /// <param name="idCliente"></param>
        /// <param name="monto"></param>
        /// <param name="operacion"></param>
        /// <param name="idNegocio"></param>
        /// <returns></returns>
        public async Task<Transaccion> RegistrarTransaccion(int idCliente, double monto, string operacion, int idNegocio)
        {
            // Sends every value as a query-string parameter on a POST with no request body.
            try
            {
                using var client = new RestClient(BASE_URL + $"transaccion");
                var request = new RestRequest(BASE_URL + $"transaccion", Method.Post);
                request.AddHeader("Authorization", $"Bearer {Properties.Settings.Default.tokenSistemaLealtad}");
                // The parameter names differ in case (idCliente versus Monto, Operacion and
                // IdNegocio) and are sent exactly as written.
                request.AddQueryParameter("idCliente", idCliente);
                request.AddQueryParameter("Monto", monto);
                request.AddQueryParameter("Operacion", operacion);
                request.AddQueryParameter("IdNegocio", idNegocio);
                RestResponse response = await client.ExecutePostAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<Transaccion>(response.Content);
                }else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Properties.Settings.Default.tokenSistemaLealtad = null;
                    Properties.Settings.Default.Save();
                    Inicio();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                // As in RegistrarCliente, the caller gets only this generic message, and the cause
                // is in the log.
                throw new Exception("Ocurrió un error al registrar la transacción");
            }
        }

        /// <summary>
        /// Metodo para consultar los criterios de un negocio
        /// </summary>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public async Task<Negocio> ConsultarNegocio(string nombre)
        {
            // A 404 becomes "Negocio no registrado", but that message, like every other failure,
            // only reaches the log before the method returns null.
            try
            {
                using var client = new RestClient(BASE_URL + $"negocio/nombre");
                var request = new RestRequest(BASE_URL + $"negocio/nombre", Method.Get);                
                request.AddHeader("Authorization", $"Bearer {Properties.Settings.Default.tokenSistemaLealtad}");
                // Sent as the query-string value nombre on this GET.
                request.AddParameter("nombre", nombre);
                RestResponse response = await client.ExecuteGetAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<Negocio>(response.Content);
                }else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Properties.Settings.Default.tokenSistemaLealtad = null;
                    Properties.Settings.Default.Save();
                    Inicio();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    throw new Exception("Negocio no registrado");
                }
                else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                return null;
            }
        }

        /// <summary>
        /// Metodo para registrar un negocio
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<Negocio> RegistrarNegocio(Negocio obj)
        {
            try
            {
                using var client = new RestClient(BASE_URL + $"negocio");
                var request = new RestRequest(BASE_URL + $"negocio", Method.Post);
                request.AddHeader("Authorization", $"Bearer {Properties.Settings.Default.tokenSistemaLealtad}");
                // The Negocio goes as JSON in the body. The server's reply is parsed back into a
                // Negocio and returned, so callers get the server's copy rather than the object
                // they passed in.
                request.AddParameter("application/json", JsonConvert.SerializeObject(obj), ParameterType.RequestBody);
                request.AddHeader("Accept", "*/*");
                request.AddHeader("Content-Type", "application/json");
                RestResponse response = await client.ExecutePostAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<Negocio>(response.Content);
                }else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Properties.Settings.Default.tokenSistemaLealtad = null;
                    Properties.Settings.Default.Save();
                    Inicio();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    // Unlike RegistrarCliente, a 400 gets no specific message here and falls into
                    // this generic branch.
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                throw new Exception("Ocurrió un error al registrar el negocio");
            }
        }

        /// <summary>
        /// Metodo para actualizar un negocio
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<Negocio> ActualizarNegocio(Negocio obj)
        {
            try
            {
                // The id is sent twice: in the path and inside the JSON body. With obj.id 7 the
                // request is PUT base + negocio/7. A null obj throws here, inside the try, and
                // surfaces as the generic update error.
                using var client = new RestClient(BASE_URL + $"negocio/{obj.id}");
                var request = new RestRequest(BASE_URL + $"negocio/{obj.id}", Method.Put);
                request.AddHeader("Authorization", $"Bearer {Properties.Settings.Default.tokenSistemaLealtad}");
                request.AddParameter("application/json", JsonConvert.SerializeObject(obj), ParameterType.RequestBody);
                request.AddHeader("Accept", "*/*");
                request.AddHeader("Content-Type", "application/json");
                RestResponse response = await client.ExecutePutAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<Negocio>(response.Content);
                }else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Properties.Settings.Default.tokenSistemaLealtad = null;
                    Properties.Settings.Default.Save();
                    Inicio();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                throw new Exception("Ocurrió un error al actualizar el negocio");
            }
        }

        /// <summary>
        /// Metodo para loguearse en el servidor
        /// </summary>
        public async Task Login(Modelos.SistemaLealtadApi.Login obj)
        {
            // No Authorization header is sent, because this call is what produces the token. Every
            // failure is only logged, so a caller such as Inicio learns of it only because the
            // token setting stays empty.
            try
            {
                using var client = new RestClient(BASE_URL + $"usuario/login_check");
                var request = new RestRequest(BASE_URL + $"usuario/login_check", Method.Post);
                request.AddParameter("application/json", JsonConvert.SerializeObject(obj), ParameterType.RequestBody);
                request.AddHeader("Accept", "*/*");
                request.AddHeader("Content-Type", "application/json");
                RestResponse response = await client.ExecutePostAsync(request);
                if (response.IsSuccessStatusCode)
                {                    
                    // The reply must carry a token field. Its value replaces the saved setting and
                    // is persisted at once, so the next request of any method reads it.
                    Token respuesta = JsonConvert.DeserializeObject<Token>(response.Content);
                    Properties.Settings.Default.tokenSistemaLealtad = respuesta.token;
                    Properties.Settings.Default.Save();
                    return;
                } else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized){
                    // Here a 401 means the login itself was rejected, even though the message text
                    // is the one the other methods use for an expired token.
                    throw new Exception("Token vencido, se reintentará proximamente");
                } else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    throw new Exception("Petición incorrecta");
                }
                else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
                
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
            }
        }

        /// <summary>
        /// Metodo para validar si un usuario existe en el servidor
        /// </summary>
        public async Task<bool> ValidarUsuario(Modelos.SistemaLealtadApi.Login obj)
        {
            // Existence is judged by the status code alone: any 2xx counts as true, and the body
            // is not examined. Every other outcome is logged and falls through to false.
            try
            {
                using var client = new RestClient(BASE_URL + $"usuario/existe");
                var request = new RestRequest(BASE_URL + $"usuario/existe", Method.Get);               
                // The account correo goes as a query value; the password in obj is not sent by
                // this check.
                request.AddParameter("correo", obj.correo);
                request.AddHeader("Accept", "*/*");
                request.AddHeader("Content-Type", "application/json");
                RestResponse response = await client.ExecuteGetAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    var content = response.Content;
                    return true;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    throw new Exception("Petición incorrecta");
                }
                else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }
                
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
            }
            return false;
        }

        /// <summary>
        /// Metodo para registrar un usuario en el servidor
        /// </summary>
        public async Task RegistrarUsuario(Modelos.SistemaLealtadApi.RegistrarUsuario obj)
        {
            // Creates the user with the profile set in obj (Inicio passes NEGOCIO). Neither
            // outcome produces a result: success saves no token, and failures are only logged.
            try
            {
                using var client = new RestClient(BASE_URL + $"usuario");
                var request = new RestRequest(BASE_URL + $"usuario", Method.Post);
                request.AddParameter("application/json", JsonConvert.SerializeObject(obj), ParameterType.RequestBody);
                request.AddHeader("Accept", "*/*");
                request.AddHeader("Content-Type", "application/json");
                RestResponse response = await client.ExecutePostAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    Usuario respuesta = JsonConvert.DeserializeObject<Usuario>(response.Content);
                    return;
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    throw new Exception("Petición incorrecta");
                }
                else
                {
                    throw new Exception($"{response.IsSuccessStatusCode} {response.ErrorMessage}");
                }

            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
            }
        }
    }
}
