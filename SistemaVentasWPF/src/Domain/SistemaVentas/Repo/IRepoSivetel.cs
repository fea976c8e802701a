/*
 * Declares read, insert, update and delete operations on a Sivetel configuration; reading and
 * deleting take no key or argument.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Linq.Expressions;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public interface IRepoSivetel
    {
        Sivetel ConsultaConfiguracion();
        void RegistrarConfiguracion(Sivetel sivetel);
        void ActualizarConfiguracion(Sivetel sivetel);
        void EliminarConfiguracion();


    }
}
