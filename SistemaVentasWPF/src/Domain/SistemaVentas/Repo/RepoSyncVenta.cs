/*
 * Adds, finds by IdVenta, lists and deletes SyncVenta rows, and each method uses its own
 * SistemaVentasContext that is disposed before it returns.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoSyncVenta
    {
        public void Registrar(SyncVenta nuevosSync)
        {
            using var context = new SistemaVentasContext();
            context.SyncVentas.Add(nuevosSync);
            context.SaveChanges();
            
        }

        public void Eliminar(SyncVenta sync)
        {
            using var context = new SistemaVentasContext();          
            // This works on an entity from an earlier context because Remove attaches it as
            // Deleted. SaveChanges throws if the row no longer exists.
            context.SyncVentas.Remove(sync);
            context.SaveChanges();
        }

        public SyncVenta Buscar(long idVenta)
        {
            using var context = new SistemaVentasContext();
            return context.SyncVentas.Where(x => x.IdVenta == idVenta).FirstOrDefault();
        }

        public List<SyncVenta> consultarSyncs()
        {
            using var context = new SistemaVentasContext();
            // Returns at most ten rows, unordered.
            return context.SyncVentas.Take(10).ToList();
        }

    }
}
