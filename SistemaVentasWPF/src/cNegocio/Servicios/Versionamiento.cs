/*
 * Reads the running build's version from the manifest beside the executable and checks an FTP
 * folder for the archive of the next build. BuscarActualizacion first loads the business record
 * and stops if the license is inactive, or if it is type 3 and past its closing date. It then asks
 * the user, runs the download on a separate task and shuts the application down when that ends.
 * Any exception along the way is only written to the update log.
 */
using System.Reflection;
using System.Windows;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Threading.Tasks;
using System;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using Application = System.Windows.Application;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public class Versionamiento
    {
        public static async Task<string> ObtenerVersion()
        {
            string applicationPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            // With no entry assembly the name is null, so the path ends in just .exe.manifest and
            // fails the existence check below.
            AssemblyName? entryAssembyName = Assembly.GetEntryAssembly()?.GetName(false);
            string path = Path.Combine(applicationPath, entryAssembyName?.Name + ".exe.manifest");

            if (!File.Exists(path))
            {
                throw new Exception("Can't find manifest file at path " + path);
            }

            XDocument manifest = XDocument.Parse(await File.ReadAllTextAsync(path));
            // assemblyIdentity is in the asm.v1 namespace; a query without it would match nothing.
            XNamespace ns = "urn:schemas-microsoft-com:asm.v1";

            // Takes the first assemblyIdentity in document order, descendants included.
            var element = manifest.Descendants(ns + "assemblyIdentity").FirstOrDefault();

            if (element == null)
            {
                throw new Exception("Invalid manifest document for " + path);
            }

            string? version = element.Attribute("version")?.Value;

            if (string.IsNullOrEmpty(version))
            {
                throw new Exception("Version info is empty!");
            }

            return version;
        }

        public static bool NuevaVersionDisponible(string version)
        {
            int versionNueva = int.Parse(version.Split('.')[3]) + 1;

            string archivoComprimido =  "2-0-0-" +  versionNueva.ToString() + ".zip";
            string carpetaFTP = "ActualizacionesSistemaVentasWPF";
            FtpServices ftpServices = new FtpServices();

            // The result rests only on whether that archive exists in the folder.
            bool estatusArchivo = ftpServices.ValidarExitenciaDeArchivoFTP(carpetaFTP, archivoComprimido);

            return estatusArchivo;
            
            
        }

        /// <summary>
        /// Being async void, callers cannot await it or see its errors; everything is caught and
        /// logged inside.
        /// </summary>
        public static async void BuscarActualizacion()
        {
            RegistroLogs registroLogs = new RegistroLogs();
            try
            {
                NegocioApplication negocioApplication = new NegocioApplication();
                FtpServices ftpServices = new FtpServices();

                var consultarNegocio = negocioApplication.GetNegocio();
                var version = await Versionamiento.ObtenerVersion();

                if (!consultarNegocio.Estatus)
                {
                    var notificacion = new notificacion("Error", "No cuentas con licencia activa", "info");
                    notificacion.Show();
                    return;
                }
                
                // An expired closing date blocks only type 3 licenses; other types go on to the
                // update check.
                if (consultarNegocio.FechaCierre < DateTime.Now)
                {
                    if (consultarNegocio.TipoLicencia == 3)
                    {
                        var notificacion = new notificacion("Error", "Necesitas renovar tu licencia", "info");
                        notificacion.Show();
                        return;
                    }
                }
                

               

                if (NuevaVersionDisponible(version))
                {
                   

                    // Answering No leaves the application running as it was.
                    if (MessageBox.Show("¿Desea descargar la actualización?", "Nueva versión disponible", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The download runs on its own task, and the application shuts down once it
                        // has ended.
                        Task tsk = new Task(() =>
                        {
                            // Receives the running version string, not the incremented number.
                            ftpServices.DescargaActualizacion(version);
                        });

                        tsk.Start();
                        await tsk;
                        // Runs only after the task ends. If the download throws, await rethrows it
                        // into the catch below and the application is not shut down.
                        System.Windows.Application.Current.Shutdown();

                        
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Only the message is kept; the stack trace is lost.
                registroLogs.guardarActualizacionesLog(ex.Message);
            }
        }
    }
}
