/*
 * Stores and reads the Sivetel configuration through the IRepoSivetel contract, treating it as a
 * single row.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoSivetel : IRepoSivetel
    {
        public void ActualizarConfiguracion(Sivetel sivetel)
        {
            using(var db = new SistemaVentasContext())
            {
                // Forcing Id to 1 makes every update target the row with that key, whatever id the
                // caller set.
                sivetel.Id = 1;
                db.Sivetels.Update(sivetel);
                db.SaveChanges();
            }
        }

        public Sivetel ConsultaConfiguracion()
        {
            using (var db = new SistemaVentasContext())
            {
               // Returns the first row, or null when none exists, and the context is still
               // disposed after the return.
               return db.Sivetels.Take(1).FirstOrDefault();
            }
        }

        public void EliminarConfiguracion()
        {
            // Deleting the configuration is not supported and always throws.
            throw new NotSupportedException();
        }

        public void RegistrarConfiguracion(Sivetel sivetel)
        {
            using (var db = new SistemaVentasContext())
            {
                db.Sivetels.Add(sivetel);
                db.SaveChanges();
            }
        }
    }
}
