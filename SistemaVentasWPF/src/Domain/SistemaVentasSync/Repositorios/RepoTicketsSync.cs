/*
 * Reads and writes ticket rows in the sync database, filtered by business number. Each method
 * opens and disposes its own context, and the only state the methods share is a RegistroLogs
 * instance that records errors. The writers insert or update, save and read the row back.
 * Unexpected errors are logged as the message followed by the inner message, then rethrown
 * unchanged. Entity SQL and EF Core update errors are wrapped in new Exceptions and are not
 * logged. ConsultarTicket works differently: it swallows errors and returns null.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios
{
    public class RepoTicketsSync
    {
        /// <summary>
        /// Created with each repository instance and used by every catch-all block below.
        /// </summary>
        private RegistroLogs registroLogs = new RegistroLogs();

        /// <summary>
        /// Returns every ticket row for the business, or an empty list; errors here propagate
        /// without being logged.
        /// </summary>
        public List<Ticket> ConsultarTickets(int idNegocioOnline)
        {
            List<Ticket> lTickets = new List<Ticket>();
            using (var db = new melranexc_sistemaventasSyncContext())
            {
                lTickets = db.Tickets.Where(d => d.IdNegocio == idNegocioOnline).ToList();
            }
            return lTickets;
        }

        /// <summary>
        /// Returns the first row for the ticket and business. A null result means either that
        /// nothing matched or that the call failed, and since failures are logged first, the return
        /// value alone cannot tell the two apart.
        /// </summary>
        public Ticket ConsultarTicket(long IdTicket, int idNegocioOnline)
        {
            Ticket Ticket = new Ticket();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    return db.Tickets.Where(d => d.IdNegocio == idNegocioOnline && d.IdTicket == IdTicket).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                // Message and inner message are joined with no separator: an error "Timeout" with
                // inner "Socket closed" is logged as "TimeoutSocket closed".
                registroLogs.guardarGeneralesLog(e.Message + (e.InnerException != null ? e.InnerException.Message : ""));
            }
            return null;
        }
        /// <summary>
        /// Inserts the row, saves, then reads it back by IdTicket and IdNegocio only. When the
        /// ticket already has rows for other products, the row returned may be one of those rather
        /// than the one just added.
        /// </summary>
        public Ticket nuevoTicket(Ticket nTicket)
        {
            Ticket nuevoTicket = new Ticket();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    db.Tickets.Add(nTicket);
                    db.SaveChanges();
                    nuevoTicket = db.Tickets.Where(d => d.IdTicket == nTicket.IdTicket && d.IdNegocio == nTicket.IdNegocio).FirstOrDefault();
                }
            }
            catch (EntitySqlException sql)
            {
                throw new Exception("error de sql " + sql.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                throw new Exception("Ticket ya se encuentra registrado " + du.Message);
            }
            catch (Exception e)
            {
                // The wrapped exceptions thrown by the two catch blocks above are not caught here,
                // because a catch block does not handle exceptions raised in a sibling catch. Only
                // other errors get logged, and throw keeps their original stack.
                registroLogs.guardarGeneralesLog(e.Message + (e.InnerException != null ? e.InnerException.Message : ""));
                throw;
            }
            return nuevoTicket;
        }
        /// <summary>
        /// Updates the name, quantity, price, discount and total of the row that matches ticket,
        /// business and product. IdProducto itself is never assigned, because it is part of the
        /// match.
        /// </summary>
        public Ticket actualizarTicket(Ticket Ticket)
        {
            Ticket TicketActualizado = new Ticket();
            try
            {
                using (var DB = new melranexc_sistemaventasSyncContext())
                {
                    // A ticket has one row per product, so the product is part of the lookup.
                    Ticket NuevoTicket = DB.Tickets.Where(d => d.IdTicket == Ticket.IdTicket && d.IdNegocio == Ticket.IdNegocio && d.IdProducto == Ticket.IdProducto).FirstOrDefault();
                    if (NuevoTicket != null)
                    {
                        NuevoTicket.IdNegocio = Ticket.IdNegocio;
                        NuevoTicket.IdTicket = Ticket.IdTicket;
                        NuevoTicket.NomProducto = Ticket.NomProducto;
                        NuevoTicket.Cantidad = Ticket.Cantidad;
                        NuevoTicket.Precio = Ticket.Precio;
                        NuevoTicket.Descuento = Ticket.Descuento;
                        NuevoTicket.Total = Ticket.Total;
                          // Runs only when a row matched, so a missing row leaves the database
                          // untouched.
                          DB.SaveChanges();  //save all changes in db context to db
                    }
                    // Null is returned when no ticket matched; a failure is logged and raised.
                    TicketActualizado = NuevoTicket;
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
            catch (Exception e)
            {
                registroLogs.guardarGeneralesLog(e.Message + (e.InnerException != null ? e.InnerException.Message : ""));
                throw;
            }
            return TicketActualizado;
        }
        /// <summary>
        /// Uses the same insert-and-read-back steps as nuevoTicket, including the read-back by
        /// ticket and business only, but rethrows an update failure with the bare EF Core message.
        /// </summary>
        public Ticket registrarTicket(Ticket Ticket)
        {
            Ticket nuevoTicket = new Ticket();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    db.Tickets.Add(Ticket);
                    db.SaveChanges();
                    nuevoTicket = db.Tickets.Where(d => d.IdTicket == Ticket.IdTicket && d.IdNegocio == Ticket.IdNegocio).FirstOrDefault();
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
            catch (Exception e)
            {
                // The log text is built the same way as in the other catch-all blocks: message,
                // then inner message, with no separator.
                var mensaje = e.Message + (e.InnerException != null ? e.InnerException.Message : "");
                registroLogs.guardarGeneralesLog(mensaje);
                throw;
            }
            return nuevoTicket;
        }
    }
}
