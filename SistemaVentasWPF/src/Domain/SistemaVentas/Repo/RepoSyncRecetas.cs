/*
 * Adds, finds, lists and deletes SyncReceta and SyncDetalleReceta rows through EF Core. Every
 * method opens its own SistemaVentasContext and disposes it on return, so nothing is tracked
 * between calls and each write is saved on its own.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoSyncRecetas
    {
        public void Registrar(SyncReceta nuevosSync)
        {
            using var context = new SistemaVentasContext();
            context.SyncRecetas.Add(nuevosSync);
            context.SaveChanges();

        }

        public void Eliminar(SyncReceta sync)
        {
            using var context = new SistemaVentasContext();
            // The entity usually comes from an earlier context that is already disposed. Remove
            // attaches it as Deleted, and SaveChanges throws a concurrency exception if the row is
            // already gone.
            context.SyncRecetas.Remove(sync);
            context.SaveChanges();
        }

        public SyncReceta Buscar(int id)
        {
            using var context = new SistemaVentasContext();
            // Returns null when no row has this IdReceta.
            return context.SyncRecetas.Where(x => x.IdReceta == id).FirstOrDefault();
        }
        public List<SyncReceta> consultarSyncs()
        {
            using var context = new SistemaVentasContext();
            // Returns at most ten rows with no ordering, so the database decides which ten come
            // back. An empty table gives an empty list.
            return context.SyncRecetas.Take(10).ToList();
        }

        public void RegistrarDetalle(SyncDetalleReceta nuevosSync)
        {
            using var context = new SistemaVentasContext();
            context.SyncDetalleRecetas.Add(nuevosSync);
            context.SaveChanges();

        }

        public void EliminarDetalle(SyncDetalleReceta sync)
        {
            using var context = new SistemaVentasContext();
            context.SyncDetalleRecetas.Remove(sync);
            context.SaveChanges();
        }

        public SyncDetalleReceta BuscarDetalle(int id)
        {
            using var context = new SistemaVentasContext();
            return context.SyncDetalleRecetas.Where(x => x.IdDetalleReceta == id).FirstOrDefault();
        }
        public List<SyncDetalleReceta> consultarSyncsDetalle()
        {
            using var context = new SistemaVentasContext();
            return context.SyncDetalleRecetas.Take(10).ToList();
        }
    }
}
