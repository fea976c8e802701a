/*
 * Looks up and registers Negocio records by license key through a RepoLi_Negocio instance that
 * each object creates for itself.
 */
using SistemaVentasWPF.Domain.Licencias.EF;
using SistemaVentasWPF.Domain.Licencias.Repositorios;

namespace SistemaVentasWPF.cNegocio.Licencias
{
    public class Li_NegocioApplication
    {

        RepoLi_Negocio repoLi_Negocio = new RepoLi_Negocio();


        public Negocio detalleNegocio(string licencia)
        {
            var respuesta = repoLi_Negocio.detalleNegocio(licencia);
            return respuesta;
        }

        public Negocio registrarNegocio(Negocio negocio)
        {

            // The key is lower-cased in place, so the caller's Negocio object changes too; a null
            // Licencia throws here before the repository is reached.
            negocio.Licencia = negocio.Licencia.ToLower();
            var respuesta = repoLi_Negocio.registrarNegocio(negocio);
            return respuesta;
        }



    }
}
