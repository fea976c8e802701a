/*
 * Manages open sale tickets as one line per product and ticket number, working through
 * RepoTickets. crearTicket and actualizarTicket check stock, price each line with aplicarDescuento
 * and save it, while cancelarTicket, eliminarProductodeTicket and cerrarTicket end a ticket.
 * Closing pushes each line to the online service through TicketSyncApplication, and lines that
 * fail are queued in RepoSyncTickets. Refunds and cancellations are queued right after being
 * stored locally. Sincronizar, SincronizarCancelaciones and SincronizarReembolsos later drain
 * those queues, choosing update over registration when the online side already holds the record.
 * Codes RECARGAS and PAGOSERVICIOSS get special handling: they're written by registrarEnTicket and
 * block cancellation.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentasSync;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using System;
using System.Collections.Generic;
using System.Linq;
using static SistemaVentasWPF.Domain.SistemaVentas.Repo.RepoTickets;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class TicketsApplication
    {
        /// <summary>
        /// Every instance creates its own repositories and collaborating application objects, so
        /// none are shared between instances. The notificacion field is only assigned when a query
        /// fails.
        /// </summary>
        RepoTickets repoTickets = new RepoTickets();
        ProductosApplication productosApplication = new ProductosApplication();
        DescuentosApplication descuentosApplication = new DescuentosApplication();
        TicketSyncApplication syncApplication = new TicketSyncApplication();
        CancelacionSyncApplication cancelacionSyncApplication = new CancelacionSyncApplication();
        ReembolsosSyncApplication reembolsosSyncApplication = new ReembolsosSyncApplication();
        NegocioApplication negocioApplication = new NegocioApplication();
        RepoSyncTickets repoSync = new RepoSyncTickets();
        notificacion notificacion;
        RegistroLogs registroLogs = new RegistroLogs();
        /// <summary>
        /// Returns the lines currently stored for the ticket. crearTicket reads a non-empty list as
        /// a ticket number already in use, and eliminarProductodeTicket reads an empty one as a
        /// ticket with nothing left.
        /// </summary>
        public List<TicketCancelacionesReembolso> constTicketCR(long idTicket)
        {
            return repoTickets.consTicketCR(idTicket);
        }

        public List<TicketCancelacionesReembolso> consCancelacionesReembolsos(DateTime fechaDesde, DateTime fechaHasta, string movimiento)
        {
            // Failures don't reach the caller: an error popup is shown, the message is logged and
            // an empty list comes back, so an error looks the same as a range with no movements.
            try
            {
                return repoTickets.consCancelacionesReembolsos(fechaDesde, fechaHasta, movimiento);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                registroLogs.guardarGeneralesLog(ex.Message==null?"":ex.Message);
                return new List<TicketCancelacionesReembolso>();
            }
        }

        /// <summary>
        /// Adds the first line of a product to a ticket and reports, through numeroTicket, the
        /// ticket number the line was actually saved under. Stock is enforced only when the product
        /// tracks inventory and forbids negative sales; otherwise a quantity above Existencia is
        /// accepted.
        /// </summary>
        public void crearTicket(int nTicket, Producto producto, out long numeroTicket, decimal Cantidad = 1)
        {
            var existenciaProducto = productosApplication.MostrarProductoReceta(producto.IdProducto);
            if (Cantidad > existenciaProducto.Existencia)
            {
                if (producto.Inventario.Value)
                {
                    if (!producto.VentaNegativa.Value)
                    {
                        throw new Exception("Solo cuentas con : " + existenciaProducto.Existencia.ToString() + " articulos.");
                    }

                }
              
            }
            var ticket = new Ticket();
            ticket.IdTicket = nTicket;
            ticket.Cantidad = Cantidad;
            ticket.NombreProducto = producto.Nombre;
            ticket.Precio = producto.Precio;
            ticket.IdProducto = producto.IdProducto;
            // The opening-discount settings decide whether aplicarDescuento uses the product's
            // active discount or a manual percentage taken from MontoDescuentoApertura.
            ticket.Descuento = aplicarDescuento(ticket.IdProducto, ticket.Cantidad, ticket.Precio,
                                                           Settings.Default.DescuentoApertura,
                                                           Settings.Default.MontoDescuentoApertura);
            // Example: 3 units at 10.00 with a discount of 2.00 give a total of 28.00.
            ticket.Total = (double)ticket.Cantidad * ticket.Precio - ticket.Descuento;

            // If the requested number already has lines, the line is saved under the number
            // returned by consecutivoUltimoTicket instead of joining that ticket.
            if (constTicketCR(nTicket).Count > 0)
            {
                ticket.IdTicket = (int)consecutivoUltimoTicket();
            }
            numeroTicket = ticket.IdTicket;
            repoTickets.crearTicket(ticket);
        }

        /// <summary>
        /// Changes the quantity of a product on a ticket, or adds the product when the ticket has
        /// no line for it yet. By default cantidad is added to the current quantity, restar turns
        /// it into a subtraction and reemplazar overwrites it; a descuentoManual above zero
        /// replaces the computed discount.
        /// </summary>
        public void actualizarTicket(int nTicket,
                                     Producto producto,
                                     bool restar = false,
                                     decimal cantidad = 1,
                                     bool reemplazar = false,
                                     double descuentoManual = 0)
        {
            var ticket = repoTickets.consTicket_IdTicket_IdProducto(nTicket, producto.IdProducto);
            if (ticket != null)
            {
                // Recharges and service payments aren't accumulated: each call sets the amount as
                // given, and Id is reset to 0 before the line is handed to registrarEnTicket
                // below.
                if (producto.IdProducto != "RECARGAS" &&
                    producto.IdProducto != "PAGOSERVICIOSS")
                {
                    if (reemplazar)
                    {
                        ticket.Cantidad = cantidad;
                    }
                    else
                    {
                        // Example: a line with 5 units, cantidad 2 and restar true ends with 3
                        // units.
                        cantidad = !restar ? cantidad : cantidad * -1;
                        ticket.Cantidad = ticket.Cantidad + cantidad;
                    }

                }
                else
                {
                    ticket.Cantidad = cantidad;
                    ticket.NombreProducto = producto.Nombre;
                    ticket.Id = 0;
                }

                var existenciaProducto = productosApplication
                        .MostrarProductosRecetas()
                        .Where(d => d.IdProducto == producto.IdProducto)
                        .FirstOrDefault();
                // A product with neither flag set is treated as inventory-tracked with no negative
                // sales, so the stock check below applies to it.
                if(producto.Inventario ==null && producto.VentaNegativa == null)
                {
                    producto.Inventario = true;
                    producto.VentaNegativa = false;
                }
                // Compared against the quantity after the change, so a subtraction that leaves the
                // line within stock passes.
                if (ticket.Cantidad > existenciaProducto.Existencia)
                {
                    if (producto.Inventario.Value)
                    {
                        if (!producto.VentaNegativa.Value)
                        {
                            throw new Exception("Solo cuentas con : " + existenciaProducto.Existencia.ToString() + " articulos.");
                        }

                    }
                  
                }
                if (descuentoManual > 0)
                {
                    ticket.Descuento = descuentoManual;

                }
                else
                {
                    // The computed discount uses the price already stored on the line; the
                    // product's current price is copied in only afterwards and is used for the
                    // total.
                    ticket.Descuento = aplicarDescuento(ticket.IdProducto, ticket.Cantidad, ticket.Precio,
                                                               Settings.Default.DescuentoApertura,
                                                               Settings.Default.MontoDescuentoApertura);
                }
                ticket.Precio = producto.Precio;
                ticket.Total = (double)ticket.Cantidad * ticket.Precio - ticket.Descuento;

                if (producto.IdProducto == "RECARGAS" ||
                    producto.IdProducto == "PAGOSERVICIOSS"
                    )
                {
                    repoTickets.registrarEnTicket(ticket);
                }
                else
                {
                    repoTickets.actTicket(ticket);
                }
                // A line that reaches zero is deleted, and if it was the ticket's last line the
                // whole ticket is cancelled through eliminarProductodeTicket.
                if (ticket.Cantidad == 0)
                {
                    eliminarProductodeTicket(nTicket, producto.IdProducto);
                }
            }
            else
            {

                // Without an existing line, a new one is written only when validaTicketAbierto
                // accepts the ticket number; otherwise the call does nothing.
                if (repoTickets.validaTicketAbierto(nTicket))
                {
                    var existenciaProducto = productosApplication
                    .MostrarProductosRecetas()
                    .Where(d => d.IdProducto == producto.IdProducto)
                    .FirstOrDefault();
                    if (producto.Inventario == null && producto.VentaNegativa == null)
                    {
                        producto.Inventario = true;
                        producto.VentaNegativa = false;
                    }
                    if (cantidad > existenciaProducto.Existencia)
                    {
                        if (producto.Inventario.Value)
                        {
                            if (!producto.VentaNegativa.Value)
                            {
                                throw new Exception("Solo cuentas con : " + existenciaProducto.Existencia.ToString() + " articulos.");
                            }

                        }
                    }
                    var ticketN = new Ticket();
                    ticketN.IdTicket = nTicket;
                    ticketN.Cantidad = cantidad;
                    ticketN.NombreProducto = producto.Nombre;
                    ticketN.Precio = producto.Precio;
                    ticketN.IdProducto = producto.IdProducto;
                    ticketN.Descuento = aplicarDescuento(ticketN.IdProducto, ticketN.Cantidad, ticketN.Precio,
                                                                   Settings.Default.DescuentoApertura,
                                                                   Settings.Default.MontoDescuentoApertura);
                    ticketN.Total = producto.Precio * (double)cantidad - ticketN.Descuento;
                    // The new line is saved with actTicket, not crearTicket, so no ticket-number
                    // check or renumbering happens on this path.
                    repoTickets.actTicket(ticketN);
                }
            }
        }

        public long consecutivoUltimoTicket()
        {
            return repoTickets.consecutivoUltimoTicket();
        }

        public List<int> ticketsAbiertos()
        {
            return repoTickets.ticketsAbiertos();
        }

        /// <summary>
        /// Refuses to cancel when any line's code contains RECARGAS or PAGOSERVICIOSS; the match is
        /// a substring test, not equality. A ticket with no lines passes the check.
        /// </summary>
        public void cancelarTicket(int idTicket)
        {
            var verificarProd = repoTickets.consTicketCR(idTicket).Where(d => d.Codigo.Contains("RECARGAS")
                                                          || d.Codigo.Contains("PAGOSERVICIOSS"))
            .FirstOrDefault();
            if (verificarProd != null)
            {
                throw new Exception("No se puede cancelar ya que cuenta con recargas o pagos de servicio");
            }
            repoTickets.cancelarTicket(idTicket);
        }

        /// <summary>
        /// Returns true when removing the product left the ticket empty, in which case the ticket
        /// was also cancelled; false means other lines remain.
        /// </summary>
        public bool eliminarProductodeTicket(int idTicket, string idProducto)
        {
            repoTickets.eliminarProductodeTicket(idTicket, idProducto);
            if (repoTickets.consTicketCR(idTicket).Count == 0)
            {
                cancelarTicket(idTicket);

                return true;

            }
            return false;

        }

        /// <summary>
        /// The close is stored locally first; sync failures never undo it. A line that fails is
        /// queued in the sync table for Sincronizar to retry, and the lines after it are still
        /// pushed.
        /// </summary>
        public void cerrarTicket(int idTicket)
        {
            repoTickets.cerrarTicket(idTicket);
            // Created before the try so the outer handler has an entry to queue even if reading
            // the lines fails; in that case the queued entry is blank.
            var syncTicket = new SyncTicket();
            try
            {
                if (Settings.Default.Sincronizar)
                {
                    var ticketCR = repoTickets.consTicketCR(idTicket);
                    foreach (var item in ticketCR)
                    {
                        // Each line is queued as a new registration with Actualizar false;
                        // Sincronizar switches it to an update if the ticket already exists
                        // online.
                        syncTicket = new SyncTicket { IdProducto = item.Codigo, IdTicket = item.IdTicket, Actualizar = false };
                        try
                        {
                            var ticket = new Ticket
                            {
                                IdTicket = (int)item.IdTicket.Value,
                                IdProducto = item.Codigo,
                                Descuento = (double)item.Descuento.Value,
                                Precio = (double)item.Precio.Value,
                                Total = (double)item.Total.Value,
                                Cantidad = item.Cantidad.Value,
                                NombreProducto = item.Nombre,
                            };
                            // GetNegocio is queried once per line; if it or IdNegocioOnline fails,
                            // the inner handler treats that like a failed push of this line.
                            syncApplication.registrarTicket(ticket, negocioApplication.GetNegocio().IdNegocioOnline.Value);
                        }
                        catch (Exception ex)
                        {
                            repoSync.Registrar(syncTicket);
                            registroLogs.guardarGeneralesLog(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                repoSync.Registrar(syncTicket);
                registroLogs.guardarGeneralesLog(ex.Message);
            }

        }

        /// <summary>
        /// Returns the discount amount for a line, rounded to 2 decimals, or 0 when no active
        /// discount exists or its type is unknown. When manual is true the product's own discount
        /// is ignored and _descuento is applied as a type 4 percentage.
        /// </summary>
        public double aplicarDescuento(string idproducto, decimal cantidad, double precio, bool manual = false, double _descuento = 0)
        {
            var descuento = descuentosApplication.buscarDescuentoActivoPorProducto(idproducto);
            double descuentoCalculado = 0;
            if (manual)
            {
                descuento = new Descuento();
                descuento.Descuento1 = _descuento;
                descuento.TipoDescuento = 4;
            }

            if (descuento != null)
            {
                switch (descuento.TipoDescuento)
                {
                    // Type 1 is a fixed amount per unit: 3 units with Descuento1 5 give 15.
                    case 1:
                        descuentoCalculado = (double)cantidad * descuento.Descuento1;
                        break;
                    // Type 2 gives Descuento1 once per complete group of Piezas units; the int
                    // cast drops any partial group. 7 units with Piezas 3 make 2 groups, so
                    // Descuento1 10 gives 20. Fewer units than Piezas, or no Piezas, gives 0.
                    case 2:
                        if ((cantidad >= descuento.Piezas))
                        {
                            var div = (cantidad / descuento.Piezas);
                            descuentoCalculado = (int)div.Value * descuento.Descuento1;
                            break;
                        }
                        break;
                    // Type 3 takes Descuento1 percent off the price of each complete group: price
                    // 10, Piezas 3, Descuento1 50 and 7 units give 2 groups of 30 with 15 off
                    // each, so 30.
                    case 3:
                        if ((cantidad >= descuento.Piezas))
                        {
                            var div = (cantidad / descuento.Piezas);
                            var div2 = (int)div.Value;
                            var mayorPrecio = precio * descuento.Piezas.Value;
                            var precioConDesc = mayorPrecio * (descuento.Descuento1 / 100);
                            descuentoCalculado = div2 * precioConDesc;
                            break;
                        }
                        break;
                    // Type 4 is Descuento1 percent off each unit: 2 units at 50 with 10 percent
                    // give 10.
                    case 4:
                        descuentoCalculado = (double)cantidad * (precio * (descuento.Descuento1 / 100));
                        break;
                    default:
                        break;
                }

            }
            return Math.Round(descuentoCalculado, 2);
        }

        public List<consDetalleVenta> detalleDeVentas(DateTime desde, DateTime hasta)
        {
            try
            {
                return repoTickets.detalleDeVentas(desde, hasta);
            }
            catch (Exception ex)
            {

                // Any failure is rethrown as a plain Exception holding only the message, so the
                // original type and stack trace don't reach the caller.
                throw new Exception(ex.Message);
            }
           
        }
        public List<consDetalleVentaConCostoGanancia> detalleDeVentasConCostoGanancia(DateTime desde, DateTime hasta)
        {
            try
            {
                return repoTickets.detalleDeVentasConCostoGanancia(desde, hasta);
            }
            catch (Exception ex)
            {

                // Same rethrow as detalleDeVentas: only the message survives.
                throw new Exception(ex.Message);
            }

        }
        public List<consDetalleVenta> topdetalleDeVentas(DateTime desde, DateTime hasta, int cantidad,RepoTickets.ordenamiento orden)
        {
            return repoTickets.topdetalleDeVentas(desde, hasta,cantidad,orden);
        }

        /// <summary>
        /// Pushes every queued ticket line to the online service and removes its queue entry
        /// afterwards. An entry becomes an update when the ticket id already exists online,
        /// whatever was queued. A thrown exception stops the loop, leaving that entry and the ones
        /// after it queued for the next run.
        /// </summary>
        public void Sincronizar()
        {
            var syncs = repoSync.consultarSyncs();
            var idNegocioOnline = negocioApplication.GetNegocio().IdNegocioOnline.Value;
            foreach (var item in syncs)
            {
                // Queue entries hold only ids, so the line is reloaded from the local database and
                // its current values are what get sent.
                var ticket = repoTickets.consTicket_IdTicket_IdProducto((int)item.IdTicket.Value, item.IdProducto);
                if(syncApplication.consultarTicket(item.IdTicket.Value,idNegocioOnline)!=null)
                {
                    item.Actualizar = true;
                }
                if (item.Actualizar == true)
                {
                    syncApplication.actualizarTicket(ticket, idNegocioOnline);
                }
                else
                {
                    syncApplication.registrarTicket(ticket, idNegocioOnline);
                }
                // Removal comes after the push, so an entry is dropped only once the online call
                // has returned.
                var sync = repoSync.Buscar(item.IdTicket.Value, item.IdProducto);
                repoSync.Eliminar(sync);
            }
        }
        /// <summary>
        /// Same queue-draining pattern as Sincronizar, applied to cancellations keyed by
        /// IdCancelacion.
        /// </summary>
        public void SincronizarCancelaciones()
        {
            var syncs = repoSync.consultarSyncsCancelaciones();
            var idNegocioOnline = negocioApplication.GetNegocio().IdNegocioOnline.Value;
            foreach (var item in syncs)
            {
                var cancelacion = repoTickets.consCancelacion((int)item.IdCancelacion);
                if (cancelacionSyncApplication.consultarCancelacion(item.IdCancelacion, idNegocioOnline) != null)
                {
                    item.Actualizar = true;
                }
                if (item.Actualizar)
                {
                    cancelacionSyncApplication.actualizarCancelacion(cancelacion, idNegocioOnline);
                }
                else
                {
                    cancelacionSyncApplication.registrarCancealcion(cancelacion, idNegocioOnline);
                }
                var sync = repoSync.BuscarCancelacion(item.IdCancelacion);
                repoSync.EliminarCancelacion(sync);
            }
        }
        /// <summary>
        /// Same pattern for refunds keyed by IdReembolso; the local variable named cancelacion
        /// holds the refund record.
        /// </summary>
        public void SincronizarReembolsos()
        {
            var syncs = repoSync.consultarSyncsReembolsos();
            var idNegocioOnline = negocioApplication.GetNegocio().IdNegocioOnline.Value;
            foreach (var item in syncs)
            {
                var cancelacion = repoTickets.consReembolso((int)item.IdReembolso);
                if (reembolsosSyncApplication.consultarReembolso(item.IdReembolso, idNegocioOnline) != null)
                {
                    item.Actualizar = true;
                }
                if (item.Actualizar)
                {
                    reembolsosSyncApplication.actualizarReembolso(cancelacion, idNegocioOnline);
                }
                else
                {
                    reembolsosSyncApplication.registrarCancealcion(cancelacion, idNegocioOnline);
                }
                var sync = repoSync.BuscarReembolso(item.IdReembolso);
                repoSync.EliminarReembolso(sync);
            }
        }

        /// <summary>
        /// Stores a refund with zero discount and the current local time, then queues it for sync.
        /// The total is taken as given, not computed from precio and cantidad.
        /// </summary>
        public void RegistrarReembolso(string idProducto,double precio,decimal cantidad,long idTicket,double total, string idUsuario)
        {
            var reembolso = new Reembolso();
            reembolso.IdUsuario = idUsuario;
            reembolso.IdProducto = idProducto;
            reembolso.Descuento = 0;
            reembolso.Precio = precio;
            reembolso.FechaRegistro = DateTime.Now;
            reembolso.Cantidad = cantidad;
            reembolso.IdTicket = idTicket;
            reembolso.Total = total;
            repoTickets.RegistrarReembolso(reembolso);
            
            // The Id comes from the most recent refund returned by consUltimoReembolso, so this
            // relies on that being the record just saved.
            var reembolsoCreado = repoTickets.consUltimoReembolso();
            var syncReembolso = new SyncReembolso();
            syncReembolso.Actualizar = false;
            syncReembolso.IdReembolso = reembolsoCreado.Id;

            repoSync.RegistrarReembolsos(syncReembolso);
        }
        /// <summary>
        /// Mirror of RegistrarReembolso for cancellations: stored with zero discount and the
        /// current time, read back through consUltimaCancelacion for its Id, then queued as a new
        /// registration. The local variable named reembolso holds the cancellation.
        /// </summary>
        public void RegistrarCancelacion(string idProducto, double precio, decimal cantidad, long idTicket, double total, string idUsuario)
        {
            var reembolso = new Cancelacione();
            reembolso.IdUsuario = idUsuario;
            reembolso.IdProducto = idProducto;
            reembolso.Descuento = 0;
            reembolso.Precio = precio;
            reembolso.FechaRegistro = DateTime.Now;
            reembolso.Cantidad = cantidad;
            reembolso.IdTicket = idTicket;
            reembolso.Total = total;
            repoTickets.RegistrarCancelacion(reembolso);

            var reembolsoCreado = repoTickets.consUltimaCancelacion();
            var syncCancelacion = new SyncCancelacion();
            syncCancelacion.Actualizar = false;
            syncCancelacion.IdCancelacion = reembolsoCreado.Id;

            repoSync.RegistrarCancelacion(syncCancelacion);
        }
    }
}
