/*
 * Records point-of-sale sales in the local database and mirrors them to a cloud store through
 * VentasSyncApplication. RegistrarVenta checks stock for the ticket's lines, inserts the sale,
 * books its cash part into the register, takes products, expiry lots and recipe ingredients out of
 * inventory, closes the ticket and, when the Sincronizar setting is on, pushes the sale in a
 * background task. A failed cloud push leaves a SyncVenta entry in a local queue, which
 * Sincronizar later drains by registering or updating each queued sale. Other methods read sales
 * back by date, ticket, id, business day or cash register.
 */
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentasSync;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ventas = SistemaVentasWPF.Domain.SistemaVentas.EF.Venta;
namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class VentasApplication
    {
        /// <summary>
        /// Each instance creates its own collaborators and repositories; none are injected or
        /// shared.
        /// </summary>
        SistemaLealtadApi sistemaLealtad = new SistemaLealtadApi();
        RepoVentas repoVentas = new RepoVentas();
        CajasApplication cajasApplication = new CajasApplication();
        TicketsApplication ticketsApplication = new TicketsApplication();
        InventarioApplication inventarioApplication = new InventarioApplication();
        ProductosApplication productosApplication = new ProductosApplication();
        RecetasApplication recetasApplication = new RecetasApplication();
        VentasSyncApplication syncApplication = new VentasSyncApplication();
        NegocioApplication negocioApplication = new NegocioApplication();
        RepoSyncVenta repoSync = new RepoSyncVenta();
        private int idNegocioOnline;
        CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        RegistroLogs registroLogs = new RegistroLogs();

        public VentasApplication()
        {
            // The cast needs the business record to carry an online id; if IdNegocioOnline is null
            // it throws and the object can't be built.
            idNegocioOnline = (int)negocioApplication.GetNegocio().IdNegocioOnline;
        }

        public List<Ventas> consVentas()
        {
            return repoVentas.consVentas();
        }

        /// <summary>
        /// Pushes an edited sale, found by its ticket, to the cloud when Sincronizar is on. If the
        /// push fails or the sale isn't in the cloud yet, the sale is queued for Sincronizar to
        /// retry; with Sincronizar off nothing is pushed or queued.
        /// </summary>
        public void actualizarVenta(int idTicket)
        {
            var venta = repoVentas.consVentaPorIdTicket(idTicket);
            int IdNegocioOnline = negocioApplication.GetNegocio().IdNegocioOnline.Value;
            // Built before the try so the catch can queue it; Actualizar starts true, so a failed
            // update is retried later as an update.
            SyncVenta ventaSync = new SyncVenta
            {
                IdVenta = venta.IdVenta,
                Actualizar = true
            };
            try
            {
                if (Properties.Settings.Default.Sincronizar)
                {
                    // A sale missing from the cloud can't be updated, so Actualizar is set to
                    // false and the throw jumps to the catch, queuing the sale to be registered as
                    // new.
                    if (syncApplication.consultarVenta(venta.IdVenta, IdNegocioOnline) is null)
                    {
                        ventaSync.Actualizar = false;
                        throw new Exception($"{DateTime.Now} : Venta {venta.IdVenta} no existe en la nube");
                    }
                    syncApplication.actualizarVenta(venta, IdNegocioOnline);
                }
            }
            catch (Exception e)
            {
                // Queues the sale only if it has no SyncVenta entry yet.
                if (repoSync.Buscar(ventaSync.IdVenta.Value) is null)
                {
                    repoSync.Registrar(ventaSync);
                }
                registroLogs.guardarGeneralesLog(e.Message);
            }
        }

        /// <summary>
        /// Order matters: the stock check runs before the insert, so a shortage throws with nothing
        /// written; then come the insert, the cash movement, inventory per line, closing the ticket
        /// and last the cloud push. On failure the message is logged, an error notice is shown and
        /// a new Exception with that message reaches the caller; steps already done stay done.
        /// </summary>
        public long RegistrarVenta(string nomUsuario, int idTicket, double TotalVenta, double Efectivo, double Tarjeta, bool MercadoPago, double Transferencia, int idcliente, double puntos)
        {
            try
            {
                Ventas nVenta = new Ventas();
                nVenta.IdUsuario = nomUsuario;
                nVenta.IdTicket = idTicket;
                nVenta.TotalVenta = TotalVenta;
                nVenta.Efectivo = Efectivo;
                nVenta.Tarjeta = Tarjeta;
                nVenta.MercadoPago = MercadoPago;
                nVenta.Transferencia = Transferencia;
                nVenta.Fecha = DateTime.Now;
                nVenta.IdCliente = idcliente;
                nVenta.Puntos = puntos;

                var ticketsConsulta = ticketsApplication.constTicketCR(nVenta.IdTicket);
                validarExistencia(ticketsConsulta);
                long idventa = repoVentas.RegistrarVenta(nVenta);

                // Only the cash part enters the register; card, transfer and MercadoPago stay on
                // the sale. A sale paid 100 in cash and 50 by card books 100.
                if (Efectivo > 0)
                {
                    cajasApplication.registarMovimientoCaja(Properties.Settings.Default.idCaja, Properties.Settings.Default.IdUsuario, (double)nVenta.Efectivo, 5);    // Metodo de pago: 5- Venta

                }

                foreach (var ticket in ticketsConsulta)
                {
                    inventarioProductoReceta(ticket);
                }
                ticketsApplication.cerrarTicket(idTicket);
                if (Properties.Settings.Default.Sincronizar)
                {
                    // Started and not awaited, so RegistrarVenta returns the new id at once;
                    // RegistrarSync queues the sale itself if the push fails.
                    Task hilo = new Task(() => { RegistrarSync(nVenta, idNegocioOnline); });
                    hilo.Start();
                }
                
                return idventa;
            }
            catch (Exception e)
            {
                registroLogs.guardarGeneralesLog(e.Message + " " + DateTime.Now.ToString());
                new View.Modal.notificacion("Error", $"Ocurrió un error al consultar el saldo", "error").Show();
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// On failure the sale is queued with Actualizar false, so Sincronizar registers it rather
        /// than updating it, unless the cloud already has it by then.
        /// </summary>
        public void RegistrarSync(Ventas nVenta, int IdNegocioOnline)
        {
            try
            {
                syncApplication.registrarVenta(nVenta, idNegocioOnline);
            }
            catch (Exception e)
            {
                SyncVenta ventaSync = new SyncVenta
                {
                    IdVenta = nVenta.IdVenta,
                    Actualizar = false
                };
                repoSync.Registrar(ventaSync);
                registroLogs.guardarGeneralesLog(e.Message);
            }
        }

        /// <summary>
        /// Takes one ticket line out of stock. A code found as a product may add an Importe row (by
        /// name), a stock movement and expiry-lot deductions (by its flags); any other code is read
        /// as a recipe, and each ingredient goes through this same method, so nested recipes expand
        /// too.
        /// </summary>
        private void inventarioProductoReceta(TicketCancelacionesReembolso ticket)
        {
            var dProducto = productosApplication.detalleProducto(ticket.Codigo);
            if (dProducto != null)
            {
                // Case-insensitive name match; these products still go through the inventory and
                // expiry steps below.
                if (dProducto.Nombre.ToUpper().Contains("IMPORTE"))
                {
                    repoVentas.RegistrarVentaImporte(new Importe { IdProducto = dProducto.IdProducto, Cantidad = (decimal)ticket.Cantidad, Precio = (double)ticket.Precio, Total = (double)ticket.Total, IdTicket = (int)ticket.IdTicket });
                }
                if ((bool)dProducto.Inventario)
                {
                    inventarioApplication.registrarInventario(new MovimientosInventario
                    {
                        Cantidad = (decimal)ticket.Cantidad,
                        Movimiento = 3, // 1 -Compras   2-Entradas/Salidas 3- Ventas
                        IdProducto = ticket.Codigo,
                        FechaMovimiento = DateTime.Now,
                        NomUsuario = Properties.Settings.Default.NombreUsuario
                    });
                }

                if (dProducto.Caducidades)
                {
                    // Only unexpired lots with stock are used, soonest expiry first.
                    var lote = caducidadesApplication.getLotes(dProducto.IdProducto).Where(d => d.FechaCaducidad >= DateTime.Today && d.Existencia > 0).OrderBy(d => d.FechaCaducidad).ToList();
                    decimal cantidad = (decimal)ticket.Cantidad;
                    // Example: selling 5 with lots of 3 and 10 empties the first lot (3
                    // subtracted, 2 still owed) and takes the remaining 2 from the second.
                    foreach (Caducidade cad in lote)
                    {
                        Caducidade caducidadActualizar = cad;
                        if (cad.Existencia <= cantidad && cad.Existencia > 0)
                        {
                            caducidadActualizar.Existencia = cad.Existencia;
                            cantidad = cantidad - cad.Existencia;

                        }
                        else
                        {
                            caducidadActualizar.Existencia = cantidad;
                            cantidad = cad.Existencia - cantidad;
                        }
                        // The quantity set on caducidadActualizar is what actLote subtracts, because
                        // of the '-' sign.
                        caducidadesApplication.actLote(caducidadActualizar, '-');
                        if (cantidad == 0)
                        {
                            break;
                        }
                    }
                }

            }
            else
            {
                var receta = recetasApplication.getRecetaPorIdProducto(ticket.Codigo);
                // Example: an ingredient used 0.25 per recipe, with 4 recipes sold, goes out as 1.
                foreach (var prReceta in recetasApplication.detalleRecetas(receta.IdReceta))
                {
                    // Each ingredient goes out by its quantity per recipe times the recipes sold.
                    inventarioProductoReceta(new TicketCancelacionesReembolso { Codigo = prReceta.Producto, Cantidad = prReceta.Cantidad * ticket.Cantidad});
                }
            }



        }

        /// <summary>
        /// Throws when a ticket line asks for more than the listed stock of a product that tracks
        /// inventory and forbids negative sales; any other shortage passes. The product list is
        /// loaded once and matched in memory by code.
        /// </summary>
        private void validarExistencia(List<TicketCancelacionesReembolso> productos)
        {
            var productosExistencia = productosApplication.MostrarProductosRecetas();
            foreach (var item in productos)
            {
                ConsProductosFiltro productoFiltro = productosExistencia.Where(d => d.IdProducto == item.Codigo).FirstOrDefault();
                var detalleProducto = productosApplication.detalleProducto(productoFiltro.IdProducto);
                if (item.Cantidad > productoFiltro.Existencia)
                {
                    // A recipe has no product row, so it is never blocked here.
                    if (detalleProducto != null && detalleProducto.Inventario.Value && !detalleProducto.VentaNegativa.Value)
                    {
                        throw new Exception("Algunos de los productos no cuentan con existencia");
                    }
                }
            }
        }

        public List<Ventas> consultarVentasPorFechas(DateTime desde, DateTime hasta)
        {
            return repoVentas.consultarVentasPorFechas(desde, hasta);
        }

        public List<consVentasAnio> VentasPorAnio(bool actual = true)
        {
            return repoVentas.VentasPorAnio(actual);
        }

        public Ventas consVentaPorIdTicket(int idTicket)
        {
            return repoVentas.consVentaPorIdTicket(idTicket);
        }

        public Ventas ConsVentaPorIdVenta(int idTicket)
        {
            return repoVentas.ConsVentaPorIdVenta(idTicket);
        }

        /// <summary>
        /// Drains the SyncVenta queue. For each entry the cloud is asked first: a sale already
        /// there is updated even if queued for registration, otherwise the queued flag decides. An
        /// entry is deleted only after its push returns, so an exception stops the loop and leaves
        /// that entry and later ones for the next run.
        /// </summary>
        public void Sincronizar()
        {

            var ventasSync = repoSync.consultarSyncs();
            int IdNegocioOnline = negocioApplication.GetNegocio().IdNegocioOnline.Value;

            foreach (var ventaRegistrar in ventasSync)
            {
                if (syncApplication.consultarVenta(ventaRegistrar.IdVenta.Value, IdNegocioOnline) != null)
                {
                    ventaRegistrar.Actualizar = true;
                }
                Ventas ventaSync = ConsVentaPorIdVenta((int)ventaRegistrar.IdVenta);
                if (ventaRegistrar.Actualizar.Value)
                {
                    syncApplication.actualizarVenta(ventaSync, IdNegocioOnline);
                }
                else
                {
                    syncApplication.registrarVenta(ventaSync, IdNegocioOnline);
                }
                var sync = repoSync.Buscar(ventaRegistrar.IdVenta.Value);
                repoSync.Eliminar(sync);
            }
        }


        /// <summary>
        /// Counts sales in the current business day, which runs from 06:00 to 05:59 the next
        /// morning. At 02:30 on the 10th it covers the 9th 06:00 to the 10th 05:59; at 14:00 on the
        /// 10th, the 10th 06:00 to the 11th 05:59.
        /// </summary>
        public int consecutivoVentaDelDia()
        {
            using (var entidad = new SistemaVentasContext())
            {
                string FechI;
                string FechF;

                if (DateTime.Now < Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd 06:00")))
                {
                    FechI = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd 06:00");
                    FechF = DateTime.Now.ToString("yyyy/MM/dd 05:59");
                }
                else
                {
                    FechI = DateTime.Now.ToString("yyyy/MM/dd 06:00");
                    FechF = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd 05:59");
                }


                var hoy = entidad.Ventas.Where(d => d.Fecha >= Convert.ToDateTime(FechI) && d.Fecha <= Convert.ToDateTime(FechF)).ToList();
                return hoy.Count();
            }
        }

        /// <summary>
        /// Sums card, transfer and cash over sales dated between the given register's opening and
        /// closing times; sales are tied to the register by that date range alone, and idCaja is
        /// sent as a SQL parameter.
        /// </summary>
        public VentasPorVendedor VentasPorVendedor(long idCaja)
        {
            using (var entidad = new SistemaVentasContext())
            {
                var cajas = entidad.VentasPorVendedors.FromSqlInterpolated($@"select sum(v.Tarjeta) as Tarjeta,sum(v.Transferencia)  as Transferencia ,sum(v.Efectivo) as VentaEfectivo from Caja c 
                    inner join Usuarios u on u.IdUsuario= c.IdUsuario 
                    inner join Ventas v on v.Fecha between c.FechaApertura and c.FechaCierre and c.IdUsuario = u.IdUsuario 
                    where c.IdCaja ={idCaja} ").FirstOrDefault();
                return cajas;
            }
        }

        public Object EstadoResultados(DateTime desde, DateTime hasta)
        {
            return null;
        }
    }
} 
