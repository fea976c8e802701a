using SistemaVentasWPF.Domain.Licencias.EF;
using System.Linq;

namespace SistemaVentasWPF.Domain.Licencias.Repositorios
{
    public class RepoLi_Negocio
    {
        /// <summary>
        /// The business registered under this key, or null when none is.
        /// </summary>
        public Negocio detalleNegocio(string licencia)
        {
            using (var ctx = new LicenciasContext())
            {
                return ctx.Negocios.Where(d => d.Licencia == licencia).FirstOrDefault();
            }
        }

        /// <summary>
        /// Saves the business and returns it with the IdNegocio the server gave it.
        /// </summary>
        public Negocio registrarNegocio(Negocio negocio)
        {
            using (var ctx = new LicenciasContext())
            {
                ctx.Negocios.Add(negocio);
                ctx.SaveChanges();
                return negocio;
            }
        }
    }
}
