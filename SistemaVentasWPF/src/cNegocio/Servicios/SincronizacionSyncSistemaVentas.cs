/*
 * Pushes recipes, recipe details, expiry lots and expiry alerts from the local sales database to a
 * remote sync web service over REST, and gets the bearer token those calls use. Most upsert
 * methods map a local entity to the sync model and stamp it with the online business id from
 * settings. They then ask the service through a GET whether the record exists, and send a POST for
 * a new record or a PUT for an existing one. Every request reads the token stored in
 * Settings.Default. On a 401 a method logs in again to refresh that token and then throws, so the
 * caller sees a failure and has to repeat the operation later. Replies come in an envelope whose
 * exito field signals success and whose mensaje carries the error text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.Modelos.objSyncSistemaVentas;
using SistemaVentasWPF.cNegocio.SistemaVentasSync;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using System;
using System.Threading.Tasks;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    /// <summary>
    /// The base URL is read once, when an instance is constructed, so a later change to that
    /// setting is not seen by an existing instance. The token and business id are read from
    /// settings on every call.
    /// </summary>
    public class SincronizacionSyncSistemaVentas
    {
        /// <summary>
        /// Only RegistrarActualizarReceta writes to this log; the other methods leave error
        /// handling to their callers.
        /// </summary>
        private RegistroLogs registroLogs = new RegistroLogs();
        String BASE_URL_LOCAL = "http://localhost:5024/";
        String BASE_URL = Properties.Settings.Default.urlSyncSistemaVentas;

        /// <summary>
        /// Upserts one local recipe on the service. Unlike the detail and expiry variants, it
        /// catches every exception, logs the message with a timestamp and shows an error
        /// notification, so its callers never see a failure.
        /// </summary>
        public async Task RegistrarActualizarReceta(Domain.SistemaVentas.EF.Receta obj)
        {
            try
            {
                // Only an empty token triggers a login here. An expired but non-empty token is
                // caught later, when a request returns 401, which refreshes the token and makes
                // this upsert fail for now.
                if (String.IsNullOrEmpty(Settings.Default.tokenSyncSistemaVentas))
                {
                    await IniciarSesion();
                }
                // IdNegocio comes from settings and not from obj, so every record sent belongs to
                // this installation's online business. If the setting cannot be converted to an
                // integer, the conversion throws, and the catch below turns that into a log entry.
                Domain.SistemaVentasSync.EF.Receta newobj = new Domain.SistemaVentasSync.EF.Receta()
                {
                    IdNegocio = Convert.ToInt32(Settings.Default.IdNegocioOnline),
                    IdProducto = obj.IdProducto,
                    IdReceta = obj.IdReceta,
                    Descripcion = obj.Descripcion,
                    Precio = obj.Precio,
                    Nombre = obj.Nombre,
                };
                // A null result means the service replied with success but exito was not 1, and
                // that is treated as "not found", so the recipe is created.
                var recetaV = await TraerReceta(obj.IdReceta);
                if (recetaV == null)
                {
                    await RegistrarReceta(newobj);
                }
                else
                {
                    // Only these four fields are copied onto the fetched record. IdNegocio and
                    // IdReceta keep the values the service returned, so the PUT targets the
                    // existing row.
                    recetaV.IdProducto = newobj.IdProducto;
                    recetaV.Descripcion = newobj.Descripcion;
                    recetaV.Precio = newobj.Precio;
                    recetaV.Nombre = newobj.Nombre;
                    await ActualizarReceta(recetaV);
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                new notificacion("Error", "Ocurrió un error al consultar el saldo", "error").Show();
            }
        }

        /// <summary>
        /// Creates a recipe on the service. Success needs both a 2xx status and exito equal to 1;
        /// anything else throws.
        /// </summary>
        private async Task RegistrarReceta(Domain.SistemaVentasSync.EF.Receta obj)
        {
            String url = BASE_URL + "receta/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Post);
                // The token is read when the request is built, so a token refreshed by
                // IniciarSesion is picked up by the next call without further wiring.
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(obj);
                RestResponse restResponse = await client.ExecutePostAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    // The reply is parsed as the generic envelope. Only exito and mensaje are
                    // checked; the returned data is ignored.
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Receta>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // The token is refreshed and saved, but the record is not sent again here. The
                    // exception tells the caller to retry later.
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    // Any other non-success status becomes an exception carrying the status code
                    // and RestSharp's error message.
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Same flow as RegistrarReceta, with the same path and body, but sent as a PUT. The HTTP
        /// verb is the only thing that tells the service to update instead of create.
        /// </summary>
        private async Task ActualizarReceta(Domain.SistemaVentasSync.EF.Receta obj)
        {
            String url = BASE_URL + "receta/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Put);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(obj);
                RestResponse restResponse = await client.ExecutePutAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Receta>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Fetches one recipe of this business by its id. It returns the record when exito is 1 and
        /// null when the status is 2xx but exito differs. It throws on 401 after refreshing the
        /// token, and on any other failing status. It does not check for an empty token first.
        /// </summary>
        public async Task<Domain.SistemaVentasSync.EF.Receta> TraerReceta(int idReceta)
        {
            String url = BASE_URL + "receta/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Get);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                // For a GET, RestSharp sends these as query string parameters; the true argument
                // asks it to URL-encode the value.
                request.AddParameter("IdNegocio", Convert.ToInt32(Settings.Default.IdNegocioOnline), true);
                request.AddParameter("IdReceta", idReceta, true);
                RestResponse restResponse = await client.ExecuteGetAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Receta>>(restResponse.Content);
                    if (objResponse.exito == 1)
                    {
                        return objResponse.data;
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
                // Reached only when the status was successful but exito was not 1; the upsert
                // callers read this null as "does not exist".
                return null;
            };
        }

        /// <summary>
        /// Deletes a recipe of this business by id. The check here is exito == 0, not exito != 1,
        /// so a reply with exito 2, for example, counts as success. Status handling matches the
        /// other requests.
        /// </summary>
        public async Task EliminarReceta(int idReceta)
        {
            String url = BASE_URL + "receta/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Delete);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddParameter("IdNegocio", Convert.ToInt32(Settings.Default.IdNegocioOnline), true);
                request.AddParameter("IdReceta", idReceta, true);
                RestResponse restResponse = await client.DeleteAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Receta>>(restResponse.Content);
                    if (objResponse.exito == 0)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Upserts one recipe detail with the same lookup, then create or update, flow as recipes.
        /// The catch rethrows a new exception holding only the message, so the original type and
        /// stack trace are not passed on, and the caller must handle the failure.
        /// </summary>
        public async Task RegistrarActualizarDetalleReceta(Domain.SistemaVentas.EF.DetalleReceta obj)
        {
            try
            {
                if (String.IsNullOrEmpty(Settings.Default.tokenSyncSistemaVentas))
                {
                    await IniciarSesion();
                }
                // The sync detail keeps the local IdDetalleReceta, so the same id is used as the
                // lookup key below and as the key of any newly created record.
                Domain.SistemaVentasSync.EF.DetalleReceta newobj = new Domain.SistemaVentasSync.EF.DetalleReceta()
                {
                    IdNegocio = Convert.ToInt32(Settings.Default.IdNegocioOnline),
                    IdReceta = obj.IdReceta,
                    IdDetalleReceta = obj.IdDetalleReceta,
                    SubProducto = obj.SubProducto,
                    Cantidad = obj.Cantidad,
                };
                // The lookup goes by IdDetalleReceta together with the business id from settings.
                var recetaV = await TraerDetalleReceta(obj.IdDetalleReceta);
                if (recetaV == null)
                {
                    await RegistrarDetalleReceta(newobj);
                }
                else
                {
                    // Only SubProducto and Cantidad are copied. A different IdReceta on obj is not
                    // sent for an existing detail; the detail stays under the recipe the service
                    // already has.
                    recetaV.SubProducto = newobj.SubProducto;
                    recetaV.Cantidad = newobj.Cantidad;
                    await ActualizarDetalleReceta(recetaV);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Creates a detail with a POST to "receta/detalle"; success needs a 2xx status and exito
        /// equal to 1.
        /// </summary>
        private async Task RegistrarDetalleReceta(Domain.SistemaVentasSync.EF.DetalleReceta obj)
        {
            String url = BASE_URL + "receta/detalle";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Post);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(obj);
                RestResponse restResponse = await client.ExecutePostAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.DetalleReceta>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Updates a detail with a PUT to the same path. The body is the record fetched from the
        /// service, with the new quantity and sub-product applied.
        /// </summary>
        private async Task ActualizarDetalleReceta(Domain.SistemaVentasSync.EF.DetalleReceta obj)
        {
            String url = BASE_URL + "receta/detalle";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Put);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(obj);
                RestResponse restResponse = await client.ExecutePutAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.DetalleReceta>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Returns the detail when exito is 1 and null when the status is 2xx but exito differs. It
        /// throws on 401 after refreshing the token, and on other failing statuses.
        /// </summary>
        public async Task<Domain.SistemaVentasSync.EF.DetalleReceta> TraerDetalleReceta(int IdDetalleReceta)
        {
            String url = BASE_URL + "receta/detalle";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Get);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddParameter("IdNegocio", Convert.ToInt32(Settings.Default.IdNegocioOnline), true);
                request.AddParameter("IdDetalleReceta", IdDetalleReceta, true);
                RestResponse restResponse = await client.ExecuteGetAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.DetalleReceta>>(restResponse.Content);
                    if (objResponse.exito == 1)
                    {
                        return objResponse.data;
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
                return null;
            };
        }

        /// <summary>
        /// Deletes a detail of this business by id. As with EliminarReceta, only exito equal to 0
        /// is treated as a failure.
        /// </summary>
        public async Task EliminarDetalleReceta(int IdDetalleReceta)
        {
            String url = BASE_URL + "receta/detalle";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Delete);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddParameter("IdNegocio", Convert.ToInt32(Settings.Default.IdNegocioOnline), true);
                request.AddParameter("IdDetalleReceta", IdDetalleReceta, true);
                RestResponse restResponse = await client.DeleteAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.DetalleReceta>>(restResponse.Content);
                    if (objResponse.exito == 0)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }
        /// <summary>
        /// Sends a GET to the hub endpoint with the business, authorization detail, e-mail and name
        /// as query parameters. Only the HTTP status is checked: the body and its exito field are
        /// never read, so any 2xx reply counts as success.
        /// </summary>
        public async Task EnviarCorreo(String negocio, String detalleAutorizacion, String correo, String nombre)
        {
            String url = BASE_URL + "Hub/solicitarautorizacion";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Get);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddParameter("negocio", negocio, true);
                request.AddParameter("detalleAutorizacion", detalleAutorizacion, true);
                request.AddParameter("correo", correo, true);
                request.AddParameter("nombre", nombre, true);
                RestResponse restResponse = await client.ExecuteGetAsync(request);
                // A non-success status is split into 401, which refreshes the token and throws,
                // and anything else, which throws with the status and error message.
                if (!restResponse.IsSuccessStatusCode)
                {
                    if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        await IniciarSesion();
                        throw new Exception("Token vencido, se reintentará proximamente");
                    }
                    else
                    {
                        throw new Exception(restResponse.StatusCode + " " + restResponse.ErrorMessage);
                    }
                }
            };
        }

        /// <summary>
        /// Logs in to the service and stores the bearer token in settings. A failed login does not
        /// throw: the previous token stays in place, and the next request will most likely get a
        /// 401 again.
        /// </summary>
        public async Task IniciarSesion()
        {
            String url = BASE_URL + "usuario/loginPOS";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Post);
                // The credentials match the user created by RegistrarUsuarioPOS: the business name
                // from settings serves as the e-mail, with the same fixed password. So this login
                // only works after that user exists on the service side.
                request.AddBody(new Modelos.objSyncSistemaVentas.LoginModel { correo = Settings.Default.NombreNegocio, pass = "<POS_PASSWORD>" });
                RestResponse restResponse = await client.ExecutePostAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.LoginResponse>(restResponse.Content);
                    if (objResponse.exito == 1)
                    {
                        // The token is replaced only when the reply has exito equal to 1. A failed
                        // or rejected login leaves the stored value as it was.
                        Settings.Default.tokenSyncSistemaVentas = objResponse.data.token;
                    }
                }
                // Save runs on every path, so settings are written to disk whether or not a new
                // token was obtained.
                Settings.Default.Save();
            };
        }

        /// <summary>
        /// Makes sure the POS user that IniciarSesion logs in with exists. It goes through
        /// UsuariosSyncApplication instead of HTTP, runs synchronously, and creates the user only
        /// when none is found under the business name, so repeated calls do not duplicate it.
        /// </summary>
        public void RegistrarUsuarioPOS()
        {
            UsuariosSyncApplication userBusiness = new UsuariosSyncApplication();
            Auxiliares auxiliares = new Auxiliares();
            if (userBusiness.BuscarUsuarioPOS(Settings.Default.NombreNegocio) == null)
            {
                // The user is created with the business name as both name and e-mail, the password
                // passed through Encriptar, and the online business id from settings.
                userBusiness.NuevoUsuario(new Domain.SistemaVentasSync.EF.Usuario()
                {
                    Contrasena = auxiliares.Encriptar("<POS_PASSWORD>"),
                    Nombre = Settings.Default.NombreNegocio,
                    FechaCreacion = DateTime.Now,
                    TipoUsuario = 1,
                    Correo = Settings.Default.NombreNegocio,
                }, Convert.ToInt32(Settings.Default.IdNegocioOnline));
            }
        }
        /// <summary>
        /// Upserts one local expiry lot. The local Id becomes IdCaducidades on the sync model.
        /// Exceptions are rethrown with only their message, as in the detail upsert.
        /// </summary>
        public async Task RegistrarActualizarCaducidad(Domain.SistemaVentas.EF.Caducidade obj)
        {
            try
            {
                if (String.IsNullOrEmpty(Settings.Default.tokenSyncSistemaVentas))
                {
                    await IniciarSesion();
                }
                Domain.SistemaVentasSync.EF.Caducidade newobj = new Domain.SistemaVentasSync.EF.Caducidade()
                {
                    IdNegocio = Convert.ToInt32(Settings.Default.IdNegocioOnline),
                    IdProducto = obj.IdProducto,
                    IdCaducidades = obj.Id,
                    Lote = obj.Lote,
                    FechaCaducidad = obj.FechaCaducidad,
                    Existencia = obj.Existencia,
                };
                // The lookup key is the local Id, cast to int, which is the same value sent as
                // IdCaducidades when the lot is created.
                var caducidad = await TraerCaducidad((int)obj.Id);
                if (caducidad == null)
                {
                    await RegistrarCaducidad(newobj);
                }
                else
                {
                    // Only the stock and the expiry date are updated. Lote and IdProducto keep the
                    // values the service already holds.
                    caducidad.Existencia = newobj.Existencia;
                    caducidad.FechaCaducidad = newobj.FechaCaducidad;
                    await ActualizarCaducidad(caducidad);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Creates an expiry lot with a POST to "caducidades/". Error messages here carry the
        /// method name as a prefix, so failures from the nested calls can be told apart in the
        /// caller's logs.
        /// </summary>
        private async Task RegistrarCaducidad(Domain.SistemaVentasSync.EF.Caducidade obj)
        {
            String url = BASE_URL + "caducidades/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Post);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(obj);
                RestResponse restResponse = await client.ExecutePostAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    // Only exito and mensaje of the envelope are read, so the generic type given
                    // here does not affect the check.
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Receta>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception("RegistrarCaducidad " + restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Updates an expiry lot with a PUT to the same path. The body is the record the service
        /// returned, with the new stock and date applied.
        /// </summary>
        private async Task ActualizarCaducidad(Domain.SistemaVentasSync.EF.Caducidade obj)
        {
            String url = BASE_URL + "caducidades/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Put);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(obj);
                RestResponse restResponse = await client.ExecutePutAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Receta>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception("ActualizarCaducidad " + restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }

        /// <summary>
        /// Fetches an expiry lot of this business by Id. It returns the record when exito is 1 and
        /// null when the status is 2xx but exito differs, and throws on failing statuses.
        /// </summary>
        public async Task<Domain.SistemaVentasSync.EF.Caducidade> TraerCaducidad(int Id)
        {
            String url = BASE_URL + "caducidades/";
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Get);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddParameter("IdNegocio", Convert.ToInt32(Settings.Default.IdNegocioOnline), true);
                request.AddParameter("Id", Id, true);
                RestResponse restResponse = await client.ExecuteGetAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.Caducidade>>(restResponse.Content);
                    if (objResponse.exito == 1)
                    {
                        return objResponse.data;
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception("TraerCaducidad " + restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
                return null;
            };
        }

        /// <summary>
        /// Takes a sync-model alert directly, with no mapping, no business-id stamping and no
        /// empty-token check. It makes two requests in order: a GET for the alert of this business
        /// and product, then a POST in every case, whether the alert is new or existing.
        /// </summary>
        public async Task RegistrarActualizarAlertaCaducidad(Domain.SistemaVentasSync.EF.AlertaCaducidad obj)
        {
            String url = BASE_URL + "caducidades/alerta";
            // This starting instance is always replaced before the POST, because every path in the
            // first block that does not assign newObj throws.
            Domain.SistemaVentasSync.EF.AlertaCaducidad newObj = new Domain.SistemaVentasSync.EF.AlertaCaducidad();
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Get);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                // The alert is looked up by business and product, not by an alert id, so the
                // service is treated as holding at most one alert per product.
                request.AddParameter("IdNegocio", Convert.ToInt32(Settings.Default.IdNegocioOnline), true);
                request.AddParameter("IdProducto", obj.IdProducto, true);
                RestResponse restResponse = await client.ExecuteGetAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.AlertaCaducidad>>(restResponse.Content);
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                    else
                    {
                        // When the service has an alert for this product its stored copy is posted
                        // back with the days of obj; only when data is null is obj itself posted.
                        if (objResponse.data != null)
                        {
                            newObj = objResponse.data;
                            newObj.Dias = obj.Dias;
                        }
                        else
                        {
                            newObj = obj;
                        }
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception("RegistrarActualizarAlertaCaducidad " + restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
            // The POST uses a new client on the same URL. The body is either the service's own
            // alert with only Dias changed, or the caller's object unchanged.
            using (RestClient client = new RestClient(url))
            {
                var request = new RestRequest(url, Method.Post);
                request.AddHeader("Authorization", "Bearer " + Settings.Default.tokenSyncSistemaVentas);
                request.AddBody(newObj);
                RestResponse restResponse = await client.ExecutePostAsync(request);
                if (restResponse.IsSuccessStatusCode)
                {
                    var objResponse = JsonConvert.DeserializeObject<Modelos.objSyncSistemaVentas.Response<Domain.SistemaVentasSync.EF.AlertaCaducidad>>(restResponse.Content);
                    // As with the other writes, a 2xx reply still fails unless exito is 1. The 401
                    // and other-status branches below work the same way as in the first request.
                    if (objResponse.exito != 1)
                    {
                        throw new Exception(objResponse.mensaje);
                    }
                }
                else if (restResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    await IniciarSesion();
                    throw new Exception("Token vencido, se reintentará proximamente");
                }
                else
                {
                    throw new Exception("RegistrarActualizarAlertaCaducidad " + restResponse.StatusCode + " " + restResponse.ErrorMessage);
                }
            };
        }
    }
}
