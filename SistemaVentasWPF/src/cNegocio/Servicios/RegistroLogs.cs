/*
 * Writes timestamped messages to one log file per day, keeping the newest entry at the top. Each
 * write reads the whole day file, then rewrites it with the new line first and the old text after
 * it. A missing file simply starts empty. The login and update methods share one folder, and
 * therefore one daily file. General messages go to c:\SistemaVentas\log.
 */
using System;
using System.IO;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public class RegistroLogs
    {

        string directorioLoginLog = @"c:\SistemaVentas\Login\log";
        string directorioActualizacionesLog = @"c:\SistemaVentas\Login\log";
        string directorioGeneralLog = @"c:\SistemaVentas\log";
        /// <summary>
        /// Every write resets this before use, so it only holds the path of the last file written.
        /// </summary>
        string Archivo = "";

        public void guardarLoginLog(string error)
        {
            if (!Directory.Exists(directorioLoginLog))
            {
                System.IO.Directory.CreateDirectory(directorioLoginLog);
            }

            Directory.CreateDirectory(directorioLoginLog);
            // The file name is the two-digit year, month and day joined by underscores, with a .br
            // extension, so each day gets a new file.
            Archivo = Path.Combine(directorioLoginLog, DateTime.Today.ToString("yy_MM_dd") + ".br");
            string archivoanterior = "";
            // A missing or unreadable file ends up in the empty catch and leaves archivoanterior
            // empty, so the first entry of the day creates the file.
            try
            {
                StreamReader lectura = new StreamReader(Archivo);
                archivoanterior = lectura.ReadToEnd();
                lectura.Close();
            }
            catch (Exception)
            { }
            // A StreamWriter opened with only a path overwrites the file, which is why the old
            // text is written back after the new line. Entries carry only hours and minutes; the
            // date comes from the file name.
            StreamWriter escritura = new StreamWriter(Archivo);
            escritura.WriteLine(DateTime.Now.ToString("HH:mm") + " " + error);
            escritura.WriteLine(archivoanterior);
            escritura.Close();
        }

        public void guardarActualizacionesLog(string error)
        {
            if (!Directory.Exists(directorioActualizacionesLog))
            {
                System.IO.Directory.CreateDirectory(directorioActualizacionesLog);
            }

            Directory.CreateDirectory(directorioActualizacionesLog);
            Archivo = Path.Combine(directorioActualizacionesLog, DateTime.Today.ToString("yy_MM_dd") + ".br");
            string archivoanterior = "";
            try
            {
                StreamReader lectura = new StreamReader(Archivo);
                archivoanterior = lectura.ReadToEnd();
                lectura.Close();
            }
            catch (Exception)
            { }
            StreamWriter escritura = new StreamWriter(Archivo);
            escritura.WriteLine(DateTime.Now.ToString("HH:mm") + " " + error);
            escritura.WriteLine(archivoanterior);
            escritura.Close();
        }

        /// <summary>
        /// FtpServices sends every failure it logs here.
        /// </summary>
        public void guardarGeneralesLog(string error)
        {
            if (!Directory.Exists(directorioGeneralLog))
            {
                System.IO.Directory.CreateDirectory(directorioGeneralLog);
            }

            Directory.CreateDirectory(directorioGeneralLog);
            Archivo = Path.Combine(directorioGeneralLog, DateTime.Today.ToString("yy_MM_dd") + ".br");
            string archivoanterior = "";
            try
            {
                StreamReader lectura = new StreamReader(Archivo);
                archivoanterior = lectura.ReadToEnd();
                lectura.Close();
            }
            catch (Exception)
            { }
            StreamWriter escritura = new StreamWriter(Archivo);
            escritura.WriteLine(DateTime.Now.ToString("HH:mm") + " " + error);
            escritura.WriteLine(archivoanterior);
            escritura.Close();
        }

    }
}
