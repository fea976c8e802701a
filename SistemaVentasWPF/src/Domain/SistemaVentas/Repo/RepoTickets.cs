/*
 * Reads and writes sales tickets, their open/closed status, cancellations, refunds and sales
 * reports through Entity Framework Core. Each method creates its own SistemaVentasContext and
 * disposes it before returning, so entities come back untracked and no database state carries over
 * between calls. A ticket can have several rows in Tickets, told apart by IdProducto, plus one
 * StatusTickets row holding "Abierto" or "Cerrado". crearTicket writes the first row and the
 * "Abierto" status together, registrarEnTicket adds later rows, cerrarTicket changes the status,
 * and cancelarTicket deletes both. Reports send raw SQL through FromSqlRaw, with the dates passed
 * as parameters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoTickets
    {
        /// <summary>
        /// Used only by registrarEnTicket to record the database error text before it is replaced
        /// by a generic exception.
        /// </summary>
        private RegistroLogs logs = new RegistroLogs();

        /// <summary>
        /// Returns every cancellation/refund row for the ticket, or an empty list when there are
        /// none.
        /// </summary>
        public List<TicketCancelacionesReembolso> consTicketCR(Int64 idTicket)
        {
            List<TicketCancelacionesReembolso> lst = new List<TicketCancelacionesReembolso>();

            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                lst = db.TicketCancelacionesReembolsos.Where(d => d.IdTicket == idTicket).ToList();
            }

            return lst;
        }

        public List<TicketCancelacionesReembolso> consCancelacionesReembolsos(DateTime fechaDesde, DateTime fechaHasta, string movimiento)
        {
            List<TicketCancelacionesReembolso> lst = new List<TicketCancelacionesReembolso>();
            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Loads the IdTicket of every sale whose Fecha lies in the range, both ends
                // inclusive, into memory first. The Contains call below then becomes an IN list of
                // those ids in the second query.
                var ventas = db.Ventas.Where(d => d.Fecha >= fechaDesde && d.Fecha <= fechaHasta).Select(d => d.IdTicket).ToList();

                // Movimiento must match exactly. The cast lets the ticket id of each
                // cancellation/refund row be compared with the int list built above.
                lst = db.TicketCancelacionesReembolsos.Where(d => d.Movimiento == movimiento
                && ventas.Contains((int)d.IdTicket)).ToList();
            }

            return lst;
        }

        /// <summary>
        /// IdTicket must already be set on nTicket, for example from consecutivoUltimoTicket,
        /// because the status row copies it before anything is saved. Both rows are saved in one
        /// transaction, so a ticket row is never left without its status.
        /// </summary>
        public void crearTicket(Ticket nTicket)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                using (IDbContextTransaction transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        StatusTicket statusTicket = new StatusTicket();
                        statusTicket.IdTicket = nTicket.IdTicket;
                        statusTicket.Estatus = "Abierto";

                        db.Tickets.Add(nTicket);
                        db.StatusTickets.Add(statusTicket);

                        db.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Any failure undoes both inserts and throws a generic message; the
                        // original exception is not kept.
                        transaction.Rollback();
                        throw new Exception("Ocurrió un error al crear el ticket");
                    }
                }
            }
        }

        /// <summary>
        /// Adds a row to an existing ticket without touching its status row. Callers use this after
        /// crearTicket has created the ticket.
        /// </summary>
        public void registrarEnTicket(Ticket ticket)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                using (IDbContextTransaction transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        db.Tickets.Add(ticket);
                        db.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // The message is logged with the current time before the rollback, because
                        // the exception thrown below carries only a fixed text.
                        logs.guardarGeneralesLog(e.Message + " " + DateTime.Now.ToString());
                        transaction.Rollback();
                        throw new Exception("Ocurrió un error al registrar en el ticket");
                    }
                }
            }
        }

        public Int64 consecutivoUltimoTicket()
        {
            Int64 idtck = 0;

            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Takes the highest IdTicket, or 0 when the table is empty. Example: if the
                // highest is 41, the result is 42; an empty table gives 1.
                var id = db.Tickets.OrderByDescending(d => d.IdTicket).Select(d => d.IdTicket).FirstOrDefault();
                if (id == 0)
                {
                    idtck = 1;
                }
                else
                {
                    idtck = id + 1;
                }
            }

            return idtck;
        }

        public List<int> ticketsAbiertos()
        {
            List<int> lst = new List<int>();

            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Returns the ids of tickets whose status row reads "Abierto"; closed tickets are
                // left out.
                lst = db.StatusTickets.Where(d => d.Estatus == "Abierto").Select(d => d.IdTicket).ToList();
            }

            return lst;
        }

        public Ticket consTicket_IdTicket_IdProducto(int idTicket, string idProducto)
        {
            Ticket ticket = new Ticket { };
            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Returns null when no row matches, because the FirstOrDefault result replaces the
                // empty object created above.
                ticket = db.Tickets.Where(d => d.IdTicket == idTicket && d.IdProducto == idProducto).FirstOrDefault();
            }

            return ticket;
        }

        public Cancelacione consCancelacion(int idCancelacion)
        {
            Cancelacione cancelacion = new Cancelacione { };
            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Null when no cancellation has this Id.
                cancelacion = db.Cancelaciones.Where(d => d.Id == idCancelacion).FirstOrDefault();
            }

            return cancelacion;
        }

        public Cancelacione consUltimaCancelacion()
        {
            Cancelacione cancelacion = new Cancelacione { };
            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Gives the cancellation with the highest Id, or null if the table is empty.
                cancelacion = db.Cancelaciones.OrderByDescending(d => d.Id).FirstOrDefault();
            }

            return cancelacion;
        }

        public Reembolso consReembolso(int idReembolso)
        {
            Reembolso reembolso = new Reembolso { };
            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Null when no refund has this Id.
                reembolso = db.Reembolsos.Where(d => d.Id == idReembolso).FirstOrDefault();
            }

            return reembolso;
        }

        public Reembolso consUltimoReembolso()
        {
            Reembolso reembolso = new Reembolso { };
            using (SistemaVentasWPF.Domain.SistemaVentas.EF.SistemaVentasContext db = new SistemaVentasContext())
            {
                // Gives the refund with the highest Id, or null if the table is empty.
                reembolso = db.Reembolsos.OrderByDescending(d => d.Id).FirstOrDefault();
            }

            return reembolso;
        }

        public void actTicket(Ticket actTicket)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Update attaches the detached entity and marks all of its properties as modified,
                // so the whole row is overwritten by the values passed in.
                db.Tickets.Update(actTicket);
                db.SaveChanges();
            }
        }

        public bool validaTicketAbierto(int idTicket)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Returns false both when the ticket is closed and when it has no status row at
                // all.
                string estatus = db.StatusTickets.Where(d => d.IdTicket == idTicket).Select(d => d.Estatus).FirstOrDefault();

                if (estatus == "Abierto")
                    return true;
                else
                    return false;
            }
        }

        public void cancelarTicket(int idTicket)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                using (IDbContextTransaction transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        // Loads every product row of the ticket so that each one is removed along
                        // with the status row, all in one transaction.
                        var tck = db.Tickets.Where(d => d.IdTicket == idTicket).ToList();

                        foreach (var item in tck)
                        {
                            db.Tickets.Remove(item);
                        }

                        var stsTck = db.StatusTickets.Where(d => d.IdTicket == idTicket).FirstOrDefault();
                        db.StatusTickets.Remove(stsTck);

                        db.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // If anything fails, for example a ticket without a status row, every
                        // deletion is undone.
                        transaction.Rollback();
                        throw new Exception("Ocurrió un error al borrar el ticket");
                    }
                }
            }
        }

        public void eliminarProductodeTicket(int idTicket, string idProducto)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Removes only the single row for this product, which leaves the ticket's other
                // rows and its status untouched.
                var registroTicket = db.Tickets.Where(d => d.IdTicket == idTicket && d.IdProducto == idProducto).FirstOrDefault();
                db.Tickets.Remove(registroTicket);
                db.SaveChanges();
            }
        }

        public void cerrarTicket(int idTicket)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Changes only the status row; the ticket's rows stay as they are.
                var regStatus = db.StatusTickets.Where(d => d.IdTicket == idTicket).FirstOrDefault();
                regStatus.Estatus = "Cerrado";
                db.StatusTickets.Update(regStatus);
                db.SaveChanges();
            }
        }

        public List<consDetalleVenta> detalleDeVentas(DateTime desde, DateTime hasta)
        {
            List<consDetalleVenta> lst = new List<consDetalleVenta>();
            try
            {


                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // Sums quantity and Total per code, name and price for tickets sold between
                    // desde and hasta, both inclusive through SQL BETWEEN. A product sold at two
                    // prices appears twice. FromSqlRaw turns {0} and {1} into parameters.
                    string consulta = "select tc.Codigo, tc.Nombre,sum(tc.Cantidad) as 'Cantidad',tc.precio as Precio,sum(Total) as Venta from Ticket_Cancelaciones_Reembolsos tc " +
                                       "inner join ventas vnt on tc.IdTicket = vnt.IdTicket " +
                                       " where vnt.Fecha between {0}" +
                                       " and {1} group by tc.Codigo,tc.Nombre,tc.precio order by tc.Nombre;";

                    lst = db.ConsDetalleVentas.FromSqlRaw(consulta, desde, hasta).ToList();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return lst;
        }


        public List<consDetalleVentaConCostoGanancia> detalleDeVentasConCostoGanancia(DateTime desde, DateTime hasta)
        {
            List<consDetalleVentaConCostoGanancia> lst = new List<consDetalleVentaConCostoGanancia>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // Takes cost from the product's current Costo. Example: 3 units with a total
                    // of 45.00 and a cost of 10.50 give CostoTotal 31.50 and Ganancia 13.50. The
                    // placeholder lines carry no $, so {0} and {1} remain as FromSqlRaw
                    // parameters.
                    string consulta = $"SELECT p.IdProducto as Codigo,tcr.nombre " +
                                        $",p.Costo ,tcr.Precio ,ROUND(sum(tcr.cantidad) * p.costo,2) as CostoTotal,sum(tcr.cantidad) as Cantidad" +
                                        $",ROUND( sum(tcr.Total),2) as Venta,ROUND(sum(tcr.Total)-(sum(tcr.cantidad) * p.costo),2) as Ganancia " +
                                        $"from Ventas v inner join Ticket_Cancelaciones_Reembolsos tcr on tcr.IdTicket = v.IdTicket  " +
                                        $"inner join Productos p on p.IdProducto = tcr.Codigo " +
                                        "where v.Fecha between {0}" +
                                        " and {1} group by tcr.precio,tcr.nombre,p.idproducto,p.nombre,p.costo,p.precio order by p.idproducto;";

                    lst = db.consDetalleVentaConCostoGanancias.FromSqlRaw(consulta, desde, hasta).ToList();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return lst;
        }


        public List<consDetalleVenta> topdetalleDeVentas(DateTime desde, DateTime hasta, int cantidad, RepoTickets.ordenamiento orden)
        {
            List<consDetalleVenta> lst = new List<consDetalleVenta>();

            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // The row count and the sort direction are pasted into the SQL text; only the
                // dates are parameters. Venta here is the summed quantity times the price, not the
                // summed Total.
                string consulta = $"select top {cantidad.ToString()} tc.Codigo, tc.Nombre,sum(tc.Cantidad) as 'Cantidad',tc.precio as Precio,(sum(tc.Cantidad)*tc.precio) as Venta from Ticket_Cancelaciones_Reembolsos tc " +
                                   "inner join ventas vnt on tc.IdTicket = vnt.IdTicket " +
                                   " where vnt.Fecha between {0}" +
                                   " and {1} group by tc.Codigo,tc.Nombre,tc.precio order by sum(tc.Cantidad) " + orden.ToString() + ";";

                // Drops the time parts and shifts the window to a 06:00–05:59:59 day. Example:
                // desde on day D and hasta on day D+1 cover 06:00 on D through 05:59:59 on D+1.
                lst = db.ConsDetalleVentas.FromSqlRaw(consulta, desde.Date.AddHours(6), hasta.Date.AddHours(5).AddMinutes(59).AddSeconds(59)).ToList();
            }

            return lst;
        }

        public void RegistrarCancelacion(Cancelacione cancelacion)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Saves a single row with no explicit transaction.
                db.Cancelaciones.Add(cancelacion);
                db.SaveChanges();
            }
        }

        public void RegistrarReembolso(Reembolso reembolso)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Saves a single row with no explicit transaction.
                db.Reembolsos.Add(reembolso);
                db.SaveChanges();
            }
        }

        // ENUMERADORES //  
        public enum ordenamiento
        {
            /// <summary>
            /// The member names are written straight into the SQL as sort keywords by
            /// topdetalleDeVentas, so they must stay valid SQL ORDER BY directions.
            /// </summary>
            desc,
            asc
        }
    }
}
