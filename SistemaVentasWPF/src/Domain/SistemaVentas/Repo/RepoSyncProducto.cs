/*
 * Keeps the queue of product sync entries: it adds and removes them, looks them up by product code
 * and reads a batch.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoSyncProducto
    {
        public void Registrar(SyncProducto nuevosSync)
        {
            using (var db = new SistemaVentasContext())
            {
                db.SyncProductos.Add(nuevosSync);
                db.SaveChanges();
            }
        }

        public void Eliminar(SyncProducto sync)
        {
            using (var db = new SistemaVentasContext())
            {
                // Remove attaches the passed entity if it is untracked and deletes the row
                // matching its key values.
                db.SyncProductos.Remove(sync);
                db.SaveChanges();
            }
        }

        public SyncProducto Buscar(string idProducto)
        {
            using (var db = new SistemaVentasContext())
            {
                // Returns null when the product has no sync entry, and when there are several it
                // takes the first one returned.
                return db.SyncProductos.Where(d => d.IdProducto == idProducto).FirstOrDefault();
            }
        }
        public List<SyncProducto> consultarSyncs()
        {
            using (var db = new SistemaVentasContext())
            {
                // At most ten entries come back, and because there is no ordering the query does
                // not fix which ten.
                return db.SyncProductos.Take(10).ToList();
            }
        }
    }
}
