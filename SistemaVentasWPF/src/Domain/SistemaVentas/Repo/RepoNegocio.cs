/*
 * Loads, updates and inserts the business record, treating the first row of Negocios as the record
 * that every read returns.
 */
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoNegocio
    {
        public Negocio getNegocio()
        {
            Negocio negocio = new Negocio();
            using (var db = new SistemaVentasContext())
            {
                // FirstOrDefault replaces the placeholder instance, so an empty table yields null
                // rather than an empty Negocio.
                negocio = db.Negocios.FirstOrDefault();
            }
            return negocio;
        }
        public void actualizarNegocio(Negocio actNegocio)
        {
            using (var db = new SistemaVentasContext())
            {
                db.Negocios.Update(actNegocio);
                db.SaveChanges();
            }
        }
        public void RegistrarNegocio(Negocio negocio)
        {
            using (var db = new SistemaVentasContext())
            {
                db.Negocios.Add(negocio);
                db.SaveChanges();
            }
        }
    }
}
