using SistemaVentasWPF.Domain.Licencias.EF;
using System.Linq;

namespace SistemaVentasWPF.Domain.Licencias.Repositorios
{
    public class RepoLicencias
    {
        /// <summary>
        /// The licence with this key, or null when the server has none.
        /// </summary>
        public Licencia consultarDetalleLicencia(string licencia)
        {
            using (var ctx = new LicenciasContext())
            {
                return ctx.Licencias.Where(d => d.Clave == licencia).FirstOrDefault();
            }
        }
    }
}
