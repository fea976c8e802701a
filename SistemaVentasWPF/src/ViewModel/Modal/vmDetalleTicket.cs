/*
 * Lets the user cancel or refund individual lines of one ticket and then persist those moves. The
 * constructor loads the ticket lines into DetalleTicket along with the sale's payment amounts.
 * agregarCancelacion and agregarReembolso append accepted lines to DetalleTicket and to the
 * pending Cancelar or Reembolsar list, and each recomputes TotalVenta from DetalleTicket.
 * GuardarMovimientos then writes every pending cancellation and refund, returns stock for
 * cancellations, updates the sale and records cash-box movements, and it requires an open box in
 * settings.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.ViewModel.Modal
{
    public class vmDetalleTicket : ObservableBase
    {

        private readonly TicketsApplication ticketsApplication = new TicketsApplication();
        private readonly VentasApplication ventasApplication = new VentasApplication();
        private readonly CajasApplication cajasApplication = new CajasApplication();
        private readonly InventarioApplication InventarioApplication = new InventarioApplication();
        private readonly ProductosApplication productosApplication = new ProductosApplication();
        private readonly RecetasApplication recetasApplication = new RecetasApplication();
        /// <summary>
        /// IdTicket is set before CargarDatos because every query there is keyed by it.
        /// </summary>
        public vmDetalleTicket(long idTicket)
        {
            IdTicket = idTicket;
            CargarDatos();
        }

        private long _idTicket;

        public long IdTicket
        {
            get { return _idTicket; }
            set { _idTicket = value; OnPropertyChanged("IdTicket"); }
        }

        private double _efectivo;

        public double Efectivo
        {
            get { return _efectivo; }
            set { _efectivo = value; OnPropertyChanged("Efectivo"); }
        }
        private double _tarjeta;

        public double Tarjeta
        {
            get { return _tarjeta; }
            set { _tarjeta = value; OnPropertyChanged("Tarjeta"); }
        }
        private double _transferencia;

        public double Transferencia
        {
            get { return _transferencia; }
            set { _transferencia = value; OnPropertyChanged("Transferencia"); }
        }
        private double _totalVenta;

        public double TotalVenta
        {
            get { return _totalVenta; }
            set { _totalVenta = value; OnPropertyChanged("TotalVenta"); }
        }

        /// <summary>
        /// The three collection setters raise no PropertyChanged, unlike the scalar properties, so
        /// replacing a collection does not notify a bound view; additions and removals inside it
        /// are reported by ObservableCollection itself.
        /// </summary>
        private ObservableCollection<TicketCancelacionesReembolso> _detalleTicket;

        public ObservableCollection<TicketCancelacionesReembolso> DetalleTicket
        {
            get { return _detalleTicket; }
            set { _detalleTicket = value; }
        }
        private ObservableCollection<TicketCancelacionesReembolso> _cancelar;

        public ObservableCollection<TicketCancelacionesReembolso> Cancelar
        {
            get { return _cancelar; }
            set { _cancelar = value; }
        }

        private ObservableCollection<TicketCancelacionesReembolso> _reembolsar;

        public ObservableCollection<TicketCancelacionesReembolso> Reembolsar
        {
            get { return _reembolsar; }
            set { _reembolsar = value; }
        }
        /// <summary>
        /// Rebuilds DetalleTicket from the ticket's lines and empties both pending lists, so
        /// calling it again discards any cancellations or refunds not yet saved. The sale is looked
        /// up with IdTicket narrowed to int, and its four amounts are cast to double.
        /// </summary>
        public void CargarDatos()
        {
            DetalleTicket = new ObservableCollection<TicketCancelacionesReembolso>(ticketsApplication.constTicketCR(IdTicket));
            Cancelar = new ObservableCollection<TicketCancelacionesReembolso>();
            Reembolsar = new ObservableCollection<TicketCancelacionesReembolso>();
            Venta venta = ventasApplication.consVentaPorIdTicket((int)IdTicket);
            Efectivo = (double)venta.Efectivo;
            Tarjeta = (double)venta.Tarjeta;
            Transferencia = (double)venta.Transferencia;
            TotalVenta = (double)venta.TotalVenta;
        }
        /// <summary>
        /// A cancellation is accepted only while the summed quantity for that code still covers
        /// it, so no more can be cancelled than remains. When the sum is already 0 and a
        /// negative refund line is passed, the matching pending refund is undone instead.
        /// </summary>
        public void agregarCancelacion(TicketCancelacionesReembolso ticketCancelacionesReembolso, int indice)
        {
            // acum is the quantity still standing for this code: the original lines plus every
            // cancellation and refund line already appended. Example: a line of 3 gives acum 3; a
            // cancellation of -2 is accepted because 3 + -2 = 1, leaving acum 1; a second -2 is
            // then refused because 1 + -2 = -1.
            var acum = DetalleTicket.Where(d => d.Codigo == ticketCancelacionesReembolso.Codigo).Sum(d => d.Cantidad);
            if (acum > 0 && acum + ticketCancelacionesReembolso.Cantidad >= 0)
            {
                ticketCancelacionesReembolso.Movimiento = "Cancelacion";
                DetalleTicket.Add(ticketCancelacionesReembolso);
                Cancelar.Add(ticketCancelacionesReembolso);
            }
            else if (acum == 0 && ticketCancelacionesReembolso.Cantidad < 0 && ticketCancelacionesReembolso.Movimiento == "Reembolso")
            {
                //buscar los mismo productos con movimiento reembolso y con el mismo codigo
                var repOpt = Reembolsar.Select((d, i) =>
                    new { indice = i, d.Codigo, d.Cantidad }).ToList()
                    .Where(d => d.Cantidad == ticketCancelacionesReembolso.Cantidad && d.Codigo == ticketCancelacionesReembolso.Codigo).FirstOrDefault();
                // With no pending refund of the same code and quantity, nothing changes and the
                // early return also skips the TotalVenta recompute.
                if (repOpt == null)
                    return;
                // indice is a position in DetalleTicket. If it points at that refund of -2, acum
                // for the code rises from 0 back to 2, so the recursive call takes the first
                // branch and records the line as a cancellation, swapping the refund for a
                // cancellation.
                DetalleTicket.RemoveAt(indice);
                Reembolsar.RemoveAt(repOpt.indice);
                agregarCancelacion(ticketCancelacionesReembolso, -1);//Va recursivo para eliminar los reembolsos
            }
            // Sums Total over every line in DetalleTicket, original and appended, and rounds to
            // two decimals; Sum skips null totals.
            TotalVenta = Math.Round((double)DetalleTicket.Sum(d => d.Total).Value, 2);
        }
        /// <summary>
        /// Mirror of agregarCancelacion: refunds are accepted while the remaining quantity covers
        /// them, and at 0 a matching pending cancellation is undone.
        /// </summary>
        public void agregarReembolso(TicketCancelacionesReembolso ticketCancelacionesReembolso, int indice)
        {
            // Uses the same remaining-quantity check as agregarCancelacion, so cancellations and
            // refunds of one code draw on a single shared remainder.
            var acum = DetalleTicket.Where(d => d.Codigo == ticketCancelacionesReembolso.Codigo).Sum(d => d.Cantidad);
            if (acum > 0 && acum + ticketCancelacionesReembolso.Cantidad >= 0)
            {
                ticketCancelacionesReembolso.Movimiento = "Reembolso";
                DetalleTicket.Add(ticketCancelacionesReembolso);
                Reembolsar.Add(ticketCancelacionesReembolso);
            }
            else if (acum == 0 && ticketCancelacionesReembolso.Cantidad < 0 && ticketCancelacionesReembolso.Movimiento == "Cancelacion")
            {
                //buscar los mismo productos con movimiento cancelacion y con el mismo codigo
                var repOpt = Cancelar.Select((d, i) =>
                    new { indice = i, d.Codigo, d.Cantidad }).ToList()
                    .Where(d => d.Cantidad == ticketCancelacionesReembolso.Cantidad && d.Codigo == ticketCancelacionesReembolso.Codigo).FirstOrDefault();
                // At 0 remaining, a pending cancellation with the same code and quantity is
                // removed along with the line at indice, and the recursive call then adds the line
                // again as a refund.
                if (repOpt == null)
                    return;
                DetalleTicket.RemoveAt(indice);
                Cancelar.RemoveAt(repOpt.indice);
                agregarReembolso(ticketCancelacionesReembolso, -1);//Va recursivo para eliminar las cancelaciones
            }
            TotalVenta = Math.Round((double)DetalleTicket.Sum(d => d.Total).Value, 2);
        }
        /// <summary>
        /// Only the two pending lists are persisted, not DetalleTicket itself. The open-box check
        /// comes first, so with idCaja at 0 nothing is registered. Any exception, including that
        /// check's, is rethrown as a new Exception that carries only the original message.
        /// </summary>
        public void GuardarMovimientos()
        {
            try
            {
                if (Properties.Settings.Default.idCaja > 0)
                {
                    double montoCancelacion = 0;
                    double montoReembolso = 0;
                    foreach (var can in Cancelar)
                    {
                        // Each cancellation is registered before stock is touched. The product and
                        // the recipe are both looked up for every line, and a code found as a
                        // product is handled as a product even if a recipe also matches.
                        ticketsApplication.RegistrarCancelacion(can.Codigo, (double)can.Precio.Value, can.Cantidad.Value, can.IdTicket.Value, (double)can.Total.Value, Properties.Settings.Default.NombreUsuario);
                        var producto = productosApplication.detalleProducto(can.Codigo);
                        var recetaNoEncon = recetasApplication.getRecetaPorIdProducto(can.Codigo);
                        if (producto != null)
                        {
                            // Stock is returned only for products that track inventory; negating
                            // the line quantity turns a cancelled -2 into +2 units.
                            if (producto.Inventario.Value)
                            {
                                InventarioApplication.registrarInventario(new MovimientosInventario()
                                {
                                    Cantidad = can.Cantidad.Value * -1,
                                    Movimiento = 5,//Cancelación
                                    FechaMovimiento = DateTime.Now,
                                    IdProducto = can.Codigo,
                                    NomUsuario = Properties.Settings.Default.NombreUsuario
                                });
                            }
                        }
                        else if (recetaNoEncon != null)
                        {
                            var detallesReceta = recetasApplication.ConsultarProductosDeReceta(recetaNoEncon.IdReceta);
                            //obtener los productos de la receta y regresarlos al inventario
                            foreach (Producto prorec in detallesReceta)
                            {
                                // Each ingredient that tracks inventory gets back its per-recipe
                                // amount times the cancelled count: with 2 per recipe and a line
                                // of -3, the movement is 2 * -3 * -1 = 6.
                                if (prorec.Inventario.Value)
                                {
                                    DetalleReceta detalleReceta = recetasApplication.consDetalle_Producto_Receta(recetaNoEncon.IdReceta, prorec.IdProducto);
                                    InventarioApplication.registrarInventario(new MovimientosInventario()
                                    {
                                        // Per recipe times the recipes cancelled (negative on the line).
                                        Cantidad = detalleReceta.Cantidad.Value * can.Cantidad.Value * -1,
                                        Movimiento = 6,//Cancelación Receta
                                        FechaMovimiento = DateTime.Now,
                                        IdProducto = prorec.IdProducto,
                                        NomUsuario = Properties.Settings.Default.NombreUsuario
                                    });
                                }
                            }
                        }
                        // Totals are summed per list, so each list produces at most one cash-box
                        // movement.
                        montoCancelacion += (double)can.Total.Value;
                    }
                    // Refunds are only registered and summed; no inventory movement is written for
                    // them.
                    foreach (var rev in Reembolsar)
                    {
                        ticketsApplication.RegistrarReembolso(rev.Codigo, (double)rev.Precio.Value, rev.Cantidad.Value, rev.IdTicket.Value, (double)rev.Total.Value, Properties.Settings.Default.NombreUsuario);
                        montoReembolso += (double)rev.Total.Value;
                    }
                    // The sale is updated after all lines are registered, keyed by the ticket id
                    // narrowed to int.
                    ventasApplication.actualizarVenta((int)IdTicket);
                    //Registro del movimiento de caja del reembolso
                    if (montoReembolso < 0)
                    {
                        // The refund and cancellation sums are written as separate movements, each
                        // only when its sum is below zero, so a list totalling zero or more writes
                        // nothing.
                        cajasApplication.registarMovimientoCaja(Properties.Settings.Default.idCaja, Properties.Settings.Default.IdUsuario, montoReembolso, 7);
                    }
                     //Registro del movimiento de caja de la cancelación
                    if (montoCancelacion < 0)
                    {
                        cajasApplication.registarMovimientoCaja(Properties.Settings.Default.idCaja, Properties.Settings.Default.IdUsuario, montoCancelacion, 8);
                    }

                }
                else
                {
                    throw new Exception("Es necesario tener una caja abierta para realizar movimientos");
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
