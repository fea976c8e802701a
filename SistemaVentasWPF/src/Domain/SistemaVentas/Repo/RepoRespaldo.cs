/*
 * Writes a full SQL Server backup of the database to a .BAK file named by the caller.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoRespaldo
    {

        public void crearRespaldo(string Nombre)
        {
            try
            {
                using (var db = new SistemaVentasContext())
                {
                    // The path is passed as a parameter and resolved by the SQL Server service on
                    // its own machine. Nombre 'lunes' gives C:\SistemaVentas\BAK\lunes.BAK, and
                    // NOINIT appends to an existing file of that name.
                    db.Database.ExecuteSqlRaw(@"BACKUP DATABASE [SistemaVentasNuevaVersion] TO  DISK = {0} WITH NOFORMAT, NOINIT,  NAME = N'SistemaVentasNuevaVersion-Full Database Backup', SKIP, NOREWIND, NOUNLOAD,  STATS = 10", @"C:\SistemaVentas\BAK\" + Nombre + ".BAK");
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {

                // Only the original message text is kept, because the caught exception is not
                // attached as the inner exception.
                throw new Exception("Ocurrió un error al crear el respaldo " + ex.Message);
            }
            
        }
    }
}
