/*
 * Passes reads and writes of the Negocio record straight through to a RepoNegocio created along
 * with the object, and adds no checks or logic of its own.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class NegocioApplication
    {
        RepoNegocio repoNegocio = new();
        public Negocio GetNegocio()
        {
           return repoNegocio.getNegocio();
        }
     
        public void actualizarNegocio(Negocio negocio)
        {
            repoNegocio.actualizarNegocio(negocio);
        }

        public void RegistrarNegocio(Negocio negocio)
        {
            repoNegocio.RegistrarNegocio(negocio);
        }
    }
}
