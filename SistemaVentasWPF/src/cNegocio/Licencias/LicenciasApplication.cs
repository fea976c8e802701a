/*
 * Looks up a Licencia by its license string, passing it unchanged to a RepoLicencias instance that
 * each object creates for itself.
 */
using SistemaVentasWPF.Domain.Licencias.EF;
using SistemaVentasWPF.Domain.Licencias.Repositorios;

namespace SistemaVentasWPF.cNegocio.Licencias
{
    public  class LicenciasApplication
    {

        RepoLicencias repoLicencias = new RepoLicencias();


        public Licencia consultarDetalleLicencia(string licencia)
        {
            var respuesta = repoLicencias.consultarDetalleLicencia(licencia);
            return respuesta;
        }

        


    }
}
