/*
 * Checks the registry for a SQL Server Express 2019 instance. When it is absent, downloads the
 * installer through FtpServices and launches it via cmd.exe without waiting for it to finish.
 */
using Microsoft.Win32;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System;
using System.Diagnostics;

namespace SistemaVentasWPF.cNegocio.Servicios
{
   public class InstalacionSQL
    {
        FtpServices FtpServices = new FtpServices();

        public void Instalar()
        {
            Process process = new Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.ArgumentList.Add("/C");
            // This is the same Documents path that FtpServices.descargarSqlServer writes to.
            process.StartInfo.ArgumentList.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\SQL2019-SSEI-Expr.exe");
            process.StartInfo.UseShellExecute = false;
            process.Start();
        }

        public static void InstalarExe(string rutaArchivo)
        {
            Process process = new Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.ArgumentList.Add("/C");
            // rutaArchivo is appended with no separator, so it must start with a backslash.
            process.StartInfo.ArgumentList.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + rutaArchivo);
            process.StartInfo.UseShellExecute = false;
            process.Start();
        }

        public void ValidarInstalacion()
        {
            // Only the instance stored under MSSQL15.SQLEXPRESS is detected; an instance with
            // another name leads to a download and install.
            if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL15.SQLEXPRESS") != null)
            {
                Console.WriteLine("SQL Server Express 2019 está instalado.");
            }
            else
            {
                // descargarSqlServer logs its errors and does not throw them, so Instalar runs
                // even when the download failed.
                FtpServices.descargarSqlServer();
                Instalar();

            }
        }


    }
}
