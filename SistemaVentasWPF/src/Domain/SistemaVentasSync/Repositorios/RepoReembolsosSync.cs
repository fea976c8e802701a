/*
 * Reads and writes refund rows in the sync database, always filtered by business number. Each
 * method opens its own context in a using block and disposes it before returning, so calls share
 * no state and the objects they return are no longer tracked. The writers save first and then read
 * the row back by IdReembolso and IdNegocio, and the update returns null when nothing matches.
 * Entity SQL and EF Core update errors are rethrown as plain Exceptions that carry only the
 * original message text.
 */
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios
{
    public class RepoReembolsosSync
    {
        /// <summary>
        /// Returns every refund for the business, or an empty list when it has none.
        /// </summary>
        public List<Reembolso> ConsultarReembolsos(int idNegocioOnline)
        {
            List<Reembolso> lRembolsos = new List<Reembolso>();
            using (var db = new melranexc_sistemaventasSyncContext())
            {
                lRembolsos = db.Reembolsos.Where(d => d.IdNegocio == idNegocioOnline).ToList();
            }
            return lRembolsos;
        }

        /// <summary>
        /// Returns the first refund that matches both numbers, or null when none does. The empty
        /// object created first is always replaced by the query result.
        /// </summary>
        public Reembolso ConsultarReembolso(long IdReembolso, int idNegocioOnline)
        {
            Reembolso reembolso = new Reembolso();
            using (var db = new melranexc_sistemaventasSyncContext())
            {
                reembolso = db.Reembolsos.Where(d => d.IdNegocio == idNegocioOnline && d.IdReembolso == IdReembolso).FirstOrDefault();
            }
            return reembolso;
        }
        /// <summary>
        /// Inserts the given object as it is and returns the row read back after saving. If several
        /// rows share its IdReembolso and IdNegocio, the query has no ordering, so the row returned
        /// is whichever it yields first.
        /// </summary>
        public Reembolso nuevoReembolso(Reembolso nReembolso)
        {
            Reembolso nuevoReembolso = new Reembolso();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    db.Reembolsos.Add(nReembolso);
                    db.SaveChanges();
                    nuevoReembolso = db.Reembolsos.Where(d => d.IdReembolso == nReembolso.IdReembolso && d.IdNegocio == nReembolso.IdNegocio).FirstOrDefault();
                }
            }
            catch (EntitySqlException sql)
            {
                // The new Exception gets only this text; the original is not attached as its inner
                // exception, so callers lose its type and stack.
                throw new Exception("error de sql " + sql.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                // Every EF Core update failure raised during SaveChanges gets this prefix,
                // whatever its actual cause.
                throw new Exception("Reembolso ya se encuentra registrada " + du.Message);
            }
            return nuevoReembolso;
        }
        /// <summary>
        /// Finds the tracked row by IdReembolso and IdNegocio, copies every listed field from the
        /// argument onto it, then saves within the same context.
        /// </summary>
        public Reembolso actualizarReembolso(Reembolso Reembolso)
        {
            Reembolso reembolsoActualizado = new Reembolso();
            try
            {
                using (var DB = new melranexc_sistemaventasSyncContext())
                {
                    Reembolso nReembolso = DB.Reembolsos.Where(d => d.IdReembolso == Reembolso.IdReembolso && d.IdNegocio == Reembolso.IdNegocio).FirstOrDefault();
                    // When nothing matches, nothing is saved and null is returned.
                    if (nReembolso != null)
                    {
                        nReembolso.IdNegocio = Reembolso.IdNegocio;
                        nReembolso.IdReembolso = Reembolso.IdReembolso;
                        nReembolso.FechaRegistro = Reembolso.FechaRegistro;
                        nReembolso.IdUsuario = Reembolso.IdUsuario;
                        nReembolso.IdTicket = Reembolso.IdTicket;
                        nReembolso.IdProducto = Reembolso.IdProducto;
                        nReembolso.Cantidad = Reembolso.Cantidad;
                        nReembolso.Precio = Reembolso.Precio;
                        nReembolso.Descuento = Reembolso.Descuento;
                        nReembolso.Total = Reembolso.Total;
                        DB.SaveChanges();  //save all changes in db context to db
                    }
                    reembolsoActualizado = nReembolso;
                }
            }
            catch (EntitySqlException sql)
            {
                // ToString is used here, so the message includes the stack trace, unlike the
                // Message-only text in nuevoReembolso.
                throw new Exception("error de sql " + sql.ToString());
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                throw new Exception(du.Message);
            }
            return reembolsoActualizado;
        }
        /// <summary>
        /// Uses the same insert-then-read-back steps as nuevoReembolso, but an update failure is
        /// raised with the bare EF Core message and no prefix.
        /// </summary>
        public Reembolso registrarReembolso(Reembolso Reembolso)
        {
            Reembolso nReembolso = new Reembolso();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    db.Reembolsos.Add(Reembolso);
                    db.SaveChanges();
                    nReembolso = db.Reembolsos.Where(d => d.IdReembolso == Reembolso.IdReembolso && d.IdNegocio == Reembolso.IdNegocio).FirstOrDefault();
                }
            }
            catch (EntitySqlException sql)
            {
                throw new Exception("error de sql " + sql.ToString());
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                throw new Exception(du.Message);
            }
            return nReembolso;
        }
    }
}
