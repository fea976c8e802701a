/*
 * Moves backup files, installers and the updater package between the local c:\SistemaVentas
 * folders and the FTP server named in the settings, and prunes old backups on both sides. Every
 * remote URL is built by appending a path to Settings.Default.servidorFtp, and each request sends
 * the stored FTP user and password. Most methods catch their failures and write them to the
 * general log through the shared RegistroLogs instance instead of throwing, so a caller sees a
 * failed step only in the log or in a later step. DescargaActualizacion chains
 * DescargaActualizador and DescargaArchivoFTP, while BorrarRespaldosViejosNube uses
 * EliminarArchivo for each remote delete.
 */
using Impresion.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.IO;
using SistemaVentasWPF.Properties;
using Microsoft.Win32;
using Impresion;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Data;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System.Windows.Controls;
using System.Diagnostics;
using System.Reflection;
using System.IO.Compression;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public class FtpServices
    {
        /// <summary>
        /// One logger per FtpServices instance. Each catch block below writes a line through it
        /// with the time, the method name and the exception message.
        /// </summary>
        RegistroLogs RegistroLogs = new RegistroLogs();

        /// <summary>
        /// Deletes files in the local backup folder whose last access time is more than dias days
        /// before now. With dias 7, a file last read eight days ago is removed and one read
        /// yesterday stays. The folder is created first so GetFiles does not fail on a fresh
        /// machine. A failed delete is not caught here and reaches the caller.
        /// </summary>
        public void borrarRespaldosViejosLocales(int dias)
        {
            if (!System.IO.Directory.Exists(@"c:\SistemaVentas\BAK\"))
            {
                System.IO.Directory.CreateDirectory(@"c:\SistemaVentas\BAK\");
            }
            string[] files = Directory.GetFiles(@"c:\SistemaVentas\BAK\");

            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);
                if (fi.LastAccessTime < DateTime.Now.AddDays(-dias))
                    fi.Delete();
            }
        }
        /// <summary>
        /// Uploads only the newest local backup to the RespaldosBD folder on the server, under its
        /// local file name. If the backup folder is empty, files.Count() - 1 is -1 and the array
        /// access throws. The catch only logs that, so nothing is uploaded.
        /// </summary>
        public void respaldarNube()
        {
            System.IO.DirectoryInfo dirResp = new System.IO.DirectoryInfo(@"C:/SistemaVentas/BAK/");
            if (!System.IO.Directory.Exists(dirResp.ToString()))
            {
                System.IO.Directory.CreateDirectory(dirResp.ToString());
            }
            // The array is sorted oldest first, so the last element is the most recent backup.
            FileInfo[] files = dirResp.GetFiles().OrderBy(p => p.CreationTime).ToArray();

            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(Settings.Default.servidorFtp + "RespaldosBD/" + files[files.Count() - 1].Name));
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);
                // Five minutes, in milliseconds.
                request.Timeout = 300000;
                Stream ftpStream = request.GetRequestStream();
                FileStream file = File.OpenRead(files[files.Count() - 1].FullName);
                byte[] buffer = new byte[1024];
                double total = file.Length;
                int byteRead = 0;
                double byteUpload = 0;

                // The file is copied in 1024-byte blocks. The loop ends after the read that
                // returns 0, and that final write sends no bytes.
                do
                {
                    byteRead = file.Read(buffer, 0, 1024);
                    ftpStream.Write(buffer, 0, byteRead);
                    byteUpload += byteRead;
                    double Progress = byteUpload * 100.0 / total;
                } while (byteRead != 0);

                file.Close();
                ftpStream.Close();
            }
            catch (Exception ex)
            {
                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {typeof(FtpServices).Name}.{MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }
        }

        /// <summary>
        /// Keeps the three newest remote backups of this business and deletes the rest. The name
        /// listing is read line by line and stops at the first empty line. Only names containing
        /// NombreNegocio followed by "_N" are kept. After Sort, which compares them as strings, the
        /// first Count - 3 entries are deleted: with five matches, indices 0 and 1 go and three
        /// remain. This depends on the file names sorting from oldest to newest. The result of each
        /// EliminarArchivo call is ignored, so a failed delete is neither reported nor logged.
        /// </summary>
        public void BorrarRespaldosViejosNube()
        {
            // The shared folder holds every shop's backups: with no name the filter takes them all.
            if (string.IsNullOrEmpty(Settings.Default.NombreNegocio))
                return;
            try
            {
                var request = (FtpWebRequest)WebRequest.Create(new Uri(Settings.Default.servidorFtp + "RespaldosBD/"));
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Credentials = new NetworkCredential(Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);
                request.Timeout = 300000;
                var response = (FtpWebResponse)request.GetResponse();
                var streamReader = new StreamReader(response.GetResponseStream());
                List<string> archivos = new List<string>();
                string line = streamReader.ReadLine();
                while (!string.IsNullOrEmpty(line))
                {

                    if (line.Contains(Settings.Default.NombreNegocio + "_N"))
                    {
                        archivos.Add(line);   
                    }
                    line = streamReader.ReadLine();
                }
                archivos.Sort();
                if (archivos.Count >= 4)
                {
                    for (int i = 0; i < archivos.Count - 3; i++)
                    {
                        EliminarArchivo(new Uri(Settings.Default.servidorFtp + "RespaldosBD/" + archivos[i]), Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);
                    }
                }
                streamReader.Close();
            }
            catch (Exception ex)
            {

                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {ConstructorInfo.ConstructorName}.{MethodBase.GetCurrentMethod().Name} {ex.Message}");

            }

        }
        /// <summary>
        /// Downloads the SQL Server Express installer from the server root into the user's
        /// Documents folder. InstalacionSQL.Instalar later runs the file from that same path.
        /// Errors are logged, not thrown.
        /// </summary>
        public void descargarSqlServer()
        {
            System.IO.DirectoryInfo dirDoc = new System.IO.DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            if (!Directory.Exists(dirDoc.ToString()))
            {
                System.IO.Directory.CreateDirectory(dirDoc.ToString());
            }
            try
            {
                using (WebClient request = new WebClient())
                {
                    request.Credentials = new NetworkCredential(Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);
                    request.DownloadFile(new Uri(Settings.Default.servidorFtp + "SQL2019-SSEI-Expr.exe"), dirDoc.ToString() + @"/SQL2019-SSEI-Expr.exe");
                }
            }
            catch (Exception ex)
            {
                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }
        }
        /// <summary>
        /// Makes sure the updater is unpacked in c:\SistemaVentas\ActualizacionesSistemaVentasWPF,
        /// then starts its executable with the current version as the only argument. It runs
        /// without a window, and this method does not wait for it. The updater is downloaded and
        /// extracted only when that folder is missing, so an existing folder is reused as it is.
        /// </summary>
        public void DescargaActualizacion(string versionActual)
        {
            try
            {


                string tempC = versionActual.Split('.')[3];
                string datos = "2-0-0-" + (int.Parse(tempC) + 1).ToString();

                DirectoryInfo dirAct = new System.IO.DirectoryInfo(@"c:\SistemaVentas\ActualizacionesSistemaVentasWPF");
                if (!System.IO.Directory.Exists(dirAct.ToString()))
                {
                    DescargaActualizador();

                    // DescargaActualizador puts the zip in c:\SistemaVentas, next to the target
                    // folder and under the same name plus .zip. DescargaArchivoFTP logs its own
                    // failures, so a failed download shows up here as a missing zip, which the
                    // outer catch logs.
                    ZipFile.ExtractToDirectory($"{dirAct}.zip", $"{dirAct}");

                }

                Process.Start(new ProcessStartInfo
                {
                    FileName = @"c:\SistemaVentas\ActualizacionesSistemaVentasWPF\ActualizacionesSistemaVentasWPF.exe ",
                    Arguments = versionActual,
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
            }
            catch (Exception ex)
            {

                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }
        }

        /// <summary>
        /// Downloads ActualizacionesSistemaVentasWPF.zip from the server folder of the same name
        /// into c:\SistemaVentas.
        /// </summary>
        public void DescargaActualizador()
        {
            try
            {
                string NombreArchivo = "ActualizacionesSistemaVentasWPF";

                DescargaArchivoFTP(NombreArchivo, @"c:\SistemaVentas", "ActualizacionesSistemaVentasWPF.zip");
            }
            catch (Exception ex)
            {

                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }

        }

        /// <summary>
        /// Sends an FTP delete for one remote file and reports the outcome as a bool instead of
        /// throwing. It returns false when the URI's scheme is not ftp or when any error occurs,
        /// and true once the server answers.
        /// </summary>
        public static bool EliminarArchivo(Uri serverUri, string ftpUsername, string ftpPassword)
        {
            try
            {
                if (serverUri.Scheme != Uri.UriSchemeFtp)
                {
                    return false;
                }

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(serverUri);
                request.Credentials = new NetworkCredential(ftpUsername, ftpPassword);
                request.Method = WebRequestMethods.Ftp.DeleteFile;

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Downloads rutaFtp/archivo from the server into rutaLocal under the same file name,
        /// creating rutaLocal first if needed. WebClient.DownloadFile overwrites an existing local
        /// file. servidorFtp is joined without a separator, so it needs its own trailing slash.
        /// </summary>
        public void DescargaArchivoFTP(string rutaFtp, string rutaLocal, string archivo)
        {
            System.IO.DirectoryInfo dirDoc = new System.IO.DirectoryInfo(rutaLocal);
            if (!Directory.Exists(dirDoc.ToString()))
            {
                System.IO.Directory.CreateDirectory(dirDoc.ToString());
            }
            try
            {
                using (WebClient request = new WebClient())
                {
                    request.Credentials = new NetworkCredential(Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);
                    request.DownloadFile(new Uri(Settings.Default.servidorFtp + rutaFtp + "/" + archivo), dirDoc.ToString() + @"\" + archivo);
                }
            }
            catch (Exception ex)
            {

                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }
        }

        /// <summary>
        /// Asks the server for the file's size and takes any answer as proof that the file exists.
        /// A 550 file-unavailable reply returns false directly. Any other failure is logged and
        /// also ends in the final false, so false means the file is missing or could not be
        /// checked.
        /// </summary>
        public bool ValidarExitenciaDeArchivoFTP(string rutaFtp, string archivo)
        {
            try
            {
                WebClient request = new WebClient();
                request.Credentials = new NetworkCredential(Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);

                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(Settings.Default.servidorFtp + rutaFtp + "/" + archivo);
                ftp.Credentials = new NetworkCredential(Settings.Default.usuarioFtp, Settings.Default.contrasenaFtp);

                // Try to get the size of the file
                ftp.Method = WebRequestMethods.Ftp.GetFileSize;


                try
                {
                    using (FtpWebResponse whatever = (FtpWebResponse)ftp.GetResponse())
                    {
                        return true;
                    }
                }
                catch (WebException ex)
                {

                    RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {MethodBase.GetCurrentMethod().Name} {ex.Message}");
                    if (((FtpWebResponse)ex.Response).StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    {
                        //recieves this if the file doesn't exist
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                RegistroLogs.guardarGeneralesLog($"{System.DateTime.Now} - {MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }

            return false;
        }
    }
}
