/*
 * Creates a database backup named after the business and the current time, after making sure the
 * fixed backup folder on drive C exists. The name is the business name, then _N_, then a
 * year-month-day-hour-minute-second stamp, so names sort by time. Failures are logged and rethrown
 * for the caller.
 */
using System;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Properties;


namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class RespaldoApplication
    {
        private NegocioApplication negocioApplication = new NegocioApplication();        
        private RepoRespaldo repoRespaldo = new RepoRespaldo();
        private SistemaVentasWPF.cNegocio.Servicios.RegistroLogs registroLogs = new SistemaVentasWPF.cNegocio.Servicios.RegistroLogs();
        MigracionApplication migracion = new MigracionApplication();

        public void generarRespaldo()
        {

            // The folder check runs outside the try, so an error while creating the folder reaches
            // the caller without being logged.
            if (!System.IO.Directory.Exists(@"C:\SistemaVentas\BAK\"))
            {
                System.IO.Directory.CreateDirectory(@"C:\SistemaVentas\BAK\");
            }
            
            try
            {
                string nombreRespaldo = negocioApplication.GetNegocio().Nombre + "_N_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                repoRespaldo.crearRespaldo(nombreRespaldo);
            }
            catch (System.Exception ex)
            {
                // The cause is logged; only a missing business is reported as such.
                registroLogs.guardarGeneralesLog("ocurrió un error en generarRespaldo " + ex.Message);
                throw new System.Exception(negocioApplication.GetNegocio() == null ? "No existe negocio registrado" : ex.Message);
            }

        }
    }
}
