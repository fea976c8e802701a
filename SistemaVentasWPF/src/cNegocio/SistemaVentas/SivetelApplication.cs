/*
 * Wraps the remote service behind ISivetelServices, using the module's stored configuration, which
 * holds the user sent with each request. The query methods log errors, show an error notification
 * and return null, so callers must check for null. RealizarRecargaPago reserves a transaction,
 * processes it with the returned request id, and adds the configured commission to the amount it
 * returns.
 */
using System;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.Modelos;
using System.Threading.Tasks;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.Properties;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class SivetelApplication
    {
        private IRepoSivetel _repoSivetel;
        RegistroLogs registroLogs = new RegistroLogs();
        private ISivetelServices _sivetelServices;

        /// <summary>
        /// Both dependencies are injected here; the parameterless constructor below creates only
        /// the repository.
        /// </summary>
        public SivetelApplication(IRepoSivetel repoSivetel, ISivetelServices sivetelServices)
        {
            _repoSivetel = repoSivetel;
            _sivetelServices = sivetelServices;
        }

        public SivetelApplication()
        {
            _repoSivetel = new RepoSivetel();
        }
        

        /// <summary>
        /// With CrearActualizar false, a missing configuration throws; with true, null is returned
        /// so the caller can decide to create it.
        /// </summary>
        public Sivetel Consultar(bool CrearActualizar = false)
        {
            Sivetel sivetelConf = _repoSivetel.ConsultaConfiguracion();
            if (!CrearActualizar)
            {
                if(sivetelConf == null) throw new Exception("No se ha configurado el módulo");
            }
            return sivetelConf;
        }

        public void CrearActualizarConfiguracion(Sivetel sivetelConf)
        {
            try
            {               

                // Null means nothing is stored yet, so the configuration is inserted; otherwise
                // the stored one is updated.
                if(Consultar(true) == null)
                {
                    _repoSivetel.RegistrarConfiguracion(sivetelConf);
                }
                else
                {
                    _repoSivetel.ActualizarConfiguracion(sivetelConf);
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                new notificacion("Error", "Ocurrió un error al consultar el saldo", "error").Show();
            }
        }

        public async Task<ObjSivetel> ConsultarSaldo()
        {
            try
            {
                Sivetel usuario = Consultar();
                ObjSivetel respuesta = await _sivetelServices.ConsultarSaldos(usuario);

                // A non-zero error code from the service is treated as a failure and goes through
                // the same log-and-notify path, returning null.
                if (respuesta.error != 0)
                {
                    throw new Exception(respuesta.message);
                }
               
                return respuesta;
               
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                new notificacion("Error", "Ocurrió un error al consultar el saldo", "error").Show();
                return null;
            }
        }

        public async Task<Productos_ServiciosSivetel> ConsultarProductos()
        {
            try
            {
                Sivetel usuario = Consultar();
                Productos_ServiciosSivetel respuesta = await _sivetelServices.ObtenerProductos(usuario);
                return respuesta;
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                new notificacion("Error", "Ocurrió un error al consultar el saldo", "error").Show();
                return null;
            }
        }

        public async Task<Productos_ServiciosSivetel> ConsultarServicios()
        {
            try
            {
                Sivetel usuario = Consultar();
                Productos_ServiciosSivetel respuesta = await _sivetelServices.ObtenerServicios(usuario);
                return respuesta;
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message + " " + DateTime.Now.ToString());
                new notificacion("Error", "Ocurrió un error al consultar el saldo", "error").Show();
                return null;
            }
        }

        public async Task< ObjSivetel> RealizarRecargaPago(string producto, string referencia = "", string numero = "", string monto = "")
        {          

            // The configuration is read outside the try, so a missing configuration throws to the
            // caller instead of producing a result.
            Sivetel usuario = Consultar();
            ObjSivetel respuesta = new ObjSivetel();
            ObjSivetel resultado = new ObjSivetel();

            try
            {                
                // Step one reserves the transaction; its requestid is what step two processes.
                var response = await _sivetelServices.ReservarTransaccion(usuario, producto, referencia, numero, monto);
                // resultado always holds the latest response, so after a failure the caller gets
                // the response that failed, with its error and message.
                resultado = response;
                if (response.error != 0)
                {
                    throw new  Exception($"{DateTime.Now} {usuario.Usuario} - {response.message} - {response.error} - {producto} - {referencia} - {numero} - {monto}");                    
                }
                if (response != null)
                {
                    respuesta = await _sivetelServices.ProcesarTransaccion(usuario, response.data.requestid);                    
                }
                resultado = respuesta;
                if (respuesta.error != 0)
                {
                    throw new Exception($"{DateTime.Now} {usuario.Usuario} - {respuesta.message} - {respuesta.error} - {producto} - {referencia} - {numero} - {monto} - {response.data.requestid}");
                }
                registroLogs.guardarGeneralesLog($"{DateTime.Now} {usuario.Usuario} - {producto} - {respuesta.message} - {respuesta.data.fecha} - F:{respuesta.data.folio} - SF:{respuesta.data.saldofinal} - M:{respuesta.data.monto} - RID:{respuesta.data.requestid} - REF:{respuesta.data.referencia}");
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message);                
                // After any failure, data is replaced with a new Data so the commission step below
                // has an object to write into.
                resultado.data = new Data();
            }
            // A non-empty referencia means a service payment and adds ComisionServicios; otherwise
            // it is a recharge and adds ComisionRecarga. Example: monto "50" with ComisionRecarga
            // 2 gives "52".
            resultado.data.monto = referencia.Length > 0 ?
                 (Convert.ToDouble(resultado.data.monto) + Settings.Default.ComisionServicios).ToString() :
                 (Convert.ToDouble(resultado.data.monto) + Settings.Default.ComisionRecarga).ToString();
            return resultado;
        }

    }
}
