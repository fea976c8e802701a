/*
 * Keeps three separate tables of sync records (tickets, cancellations and refunds) behind add,
 * delete, find and list-ten methods. Each method opens and disposes its own SistemaVentasContext,
 * so every returned entity is detached. A removal works by attaching the passed entity as Deleted
 * in a fresh context.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoSyncTickets
    {
        public void Registrar(SyncTicket nuevosSync)
        {
            using var context = new SistemaVentasContext();
            context.SyncTickets.Add(nuevosSync);
            context.SaveChanges();

        }
        /// <summary>
        /// This is saved in its own context and its own SaveChanges, apart from any ticket rows, so
        /// a failure here leaves rows already added by Registrar committed.
        /// </summary>
        public void RegistrarCancelacion(SyncCancelacion nuevosSync)
        {
            using var context = new SistemaVentasContext();
            context.SyncCancelaciones.Add(nuevosSync);
            context.SaveChanges();

        }

        public void RegistrarReembolsos(SyncReembolso nuevosSync)
        {
            using var context = new SistemaVentasContext();
            context.SyncReembolsos.Add(nuevosSync);
            context.SaveChanges();

        }
        public void Eliminar(SyncTicket sync)
        {
            using var context = new SistemaVentasContext();
            // Remove attaches the detached entity by its key. If no matching row remains,
            // SaveChanges throws a concurrency exception.
            context.SyncTickets.Remove(sync);
            context.SaveChanges();
        }

        public void EliminarCancelacion(SyncCancelacion sync)
        {
            using var context = new SistemaVentasContext();
            context.SyncCancelaciones.Remove(sync);
            context.SaveChanges();
        }
        public void EliminarReembolso(SyncReembolso sync)
        {
            using var context = new SistemaVentasContext();
            context.SyncReembolsos.Remove(sync);
            context.SaveChanges();
        }

        public SyncTicket Buscar(long idTicket, string idProducto)
        {
            using var context = new SistemaVentasContext();
            // Both IdTicket and IdProducto must match, and the result is null when nothing does.
            // If several rows match, any one of them may be returned, because the query sets no
            // ordering.
            return context.SyncTickets.Where(x => x.IdTicket == idTicket && x.IdProducto == idProducto).FirstOrDefault();
        }

        public SyncCancelacion BuscarCancelacion(long IdCancelacion)
        {
            using var context = new SistemaVentasContext();
            return context.SyncCancelaciones.Where(x => x.IdCancelacion == IdCancelacion).FirstOrDefault();
        }

        public SyncReembolso BuscarReembolso(long IdReembolso)
        {
            using var context = new SistemaVentasContext();
            return context.SyncReembolsos.Where(x => x.IdReembolso == IdReembolso).FirstOrDefault();
        }

        public List<SyncTicket> consultarSyncs()
        {
            using var context = new SistemaVentasContext();
            // Returns up to ten rows in no set order. The cancellation and refund lists below
            // follow the same rule.
            return context.SyncTickets.Take(10).ToList();
        }

        public List<SyncCancelacion> consultarSyncsCancelaciones()
        {
            using var context = new SistemaVentasContext();
            return context.SyncCancelaciones.Take(10).ToList();
        }

        public List<SyncReembolso> consultarSyncsReembolsos()
        {
            using var context = new SistemaVentasContext();
            return context.SyncReembolsos.Take(10).ToList();
        }
    }
}
