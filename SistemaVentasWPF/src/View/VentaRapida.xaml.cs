/*
 * Runs the quick-sale screen. Each product code reaches the ticket through one path, whether it is
 * typed, clicked in the groups panel, picked in the search dialog, or sent as a top-up or service
 * payment. Callers put the code in _vmModuloVentas.idProducto and call txtCodigoEnter. That method
 * asks for a quantity when the product is sold by weight, then creates the ticket or adds to it
 * through TicketsApplication. After every change cargarDatos reloads the ticket number, rows,
 * total and open-ticket list from storage into the shared view model. Shortcut keys go to the same
 * handlers as the buttons. Paying records the sale, may open the drawer and print, keeps the paid
 * values for a reprint, and then starts a fresh ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.View.ReportesControles;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.Properties;
using System.Windows.Threading;
using LiveCharts;
using LiveCharts.Defaults;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Printing;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para venta rapida.xaml
    /// </summary>
    public partial class VentaRapida : UserControl
    {
        /// <summary>
        /// Used only for the number-key filter of txt_KeyDown_numeros.
        /// </summary>
        private Auxiliares auxiliares = new Auxiliares();
        private TicketsApplication ticketsApplication = new TicketsApplication();
        private CajasApplication cajasApplication = new CajasApplication();
        private ProductosApplication productosApplication = new ProductosApplication();
        private VentasApplication ventasApplication = new VentasApplication();
        /// <summary>
        /// Panel of product groups, hosted in cVistaGrupos by the constructor.
        /// </summary>
        VistaGrupos vistaGrupos = new VistaGrupos();
        /// <summary>
        /// The one view model behind the screen. It holds the current ticket number, whether that
        /// ticket is stored yet, the pending product code, the rows and total, and the values of
        /// the last paid ticket.
        /// </summary>
        vmModuloVentas _vmModuloVentas;
        /// <summary>
        /// A new notificacion is made for each message; this field only keeps the latest one.
        /// </summary>
        notificacion notificacion;
        public VentaRapida()
        {
            InitializeComponent();

            // Built before Loaded runs, because cargarDatos makes it the DataContext and writes
            // into it.
            _vmModuloVentas = new vmModuloVentas();
            // A product button of the groups panel adds its product to the ticket.
            vistaGrupos.btnProducto += btnProductoClick;
            cVistaGrupos.Content = vistaGrupos;
        }

        private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
        {
            //El valor de esta propiedad se establece para indicar explícitamente si se controló 
            //la pulsación de las teclas
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
            // Every key also goes to detectarTeclas, including keys the filter blocked, so
            // shortcuts still work while the code box has focus.
            detectarTeclas(sender, e);
        }

        /// <summary>
        /// Runs each time the control loads. Data is loaded first, then the cash box is checked.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // These buttons are disabled for the Vendedor level. Because ventanas returns early on
            // a disabled button, their F3, F4 and F5 shortcuts are blocked as well.
            if (Settings.Default.NivelUsuario == "Vendedor")
            {
                btnDescuentos.IsEnabled = false;
                btnInventario.IsEnabled = false;
                btnProductos.IsEnabled = false;
            }
            
            cargarDatos();

            // An idCaja of 0 means no cash box is open. The user is asked for the opening cash
            // before selling.
            if (Settings.Default.idCaja == 0)
            {
                IngresoEfectivo ingresoEfectivo = new IngresoEfectivo(1);
                ingresoEfectivo.ShowDialog();
                if (ingresoEfectivo.DialogResult.Value)
                {
                    IsEnabled = true;
                    // The typed amount goes through double.Parse, so text that is not a number
                    // throws. The new box's IdCaja becomes the saved idCaja.
                    int caja = (int)cajasApplication.abrirCaja(Settings.Default.IdUsuario, double.Parse(ingresoEfectivo.txtEfectivo.Text)).IdCaja;
                    Settings.Default.idCaja = caja;
                    // Saving the setting means later loads skip the opening prompt until idCaja is
                    // 0 again.
                    Settings.Default.Save();
                }
                else
                {
                    // Cancelling the prompt disables the whole control, so no sale can start
                    // without an open box.
                    IsEnabled = false;
                }
            }
            else
            {
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Reloads everything from storage. A numticket of 0 means a new ticket not yet stored: it
        /// takes the next consecutive number and ticketCreado becomes false. Any other value
        /// reloads that stored ticket and marks it created. Every change to the ticket ends by
        /// calling this method.
        /// </summary>
        private void cargarDatos(long numticket = 0)
        {
            DataContext = _vmModuloVentas;
            if (numticket == 0)
            {
                _vmModuloVentas.numTicket = ticketsApplication.consecutivoUltimoTicket();
                _vmModuloVentas.ticketCreado = false;
            }
            else
            {
                _vmModuloVentas.numTicket = numticket;
                _vmModuloVentas.ticketCreado = true;
            }
            _vmModuloVentas.data = ticketsApplication.constTicketCR(_vmModuloVentas.numTicket);
            // The total is the sum of each row's Total. For example, rows of 30.50 and 19.50 give
            // 50. With no rows it is 0.
            _vmModuloVentas.total = (double)_vmModuloVentas.data.Sum(d => d.Total);

            // The first entry, with ticket 0, is only a heading for the open-ticket list. It uses
            // the same 0 that cargarDatos reads as a new ticket.
            List<listTicketsAbiertos> listall = new List<listTicketsAbiertos>() {
                new listTicketsAbiertos() { ticket = 0, nomTicket = "Tickets abiertos"}
            };
            foreach (int x in ticketsApplication.ticketsAbiertos())
            {
                listTicketsAbiertos listTicketsAbiertos = new listTicketsAbiertos()
                {
                    nomTicket = x.ToString(),
                    ticket = x
                };
                listall.Add(listTicketsAbiertos);
            }
            _vmModuloVentas.listTicketsAbiertos = listall;
            // Clearing the pending code after each reload leaves nothing to be added twice.
            _vmModuloVentas.idProducto = "";
            _vmModuloVentas.numVentaConsecutivoVenta = ventasApplication.consecutivoVentaDelDia();
        }

        private void txtCodigo_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter submits whatever code is currently held in idProducto.
            if (e.Key == Key.Enter)
            {
                txtCodigoEnter();
            }
        }

        private void btnProductoClick(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // The product id is the button name without its first two characters. For example, a
            // name of "b_42" gives "42".
            _vmModuloVentas.idProducto = btn.Name.Substring(2);
            txtCodigoEnter();
        }

        /// <summary>
        /// Common entry for adding a code. restar subtracts instead of adding. nombre and precio
        /// matter only for products whose name contains SIVETEL.
        /// </summary>
        private void txtCodigoEnter(bool restar = false, string nombre="", double precio = 0)
        {
            // The quantity is settled first, so a weighed product shows its dialog even before the
            // ticket exists.
            decimal cantidad = validarGramaje();
            // The first product of a new ticket stores the ticket; later products update it.
            if (_vmModuloVentas.ticketCreado == false)
            {
                crearTicket(cantidad, nombre, precio);
            }
            else
            {
                actualizarTicket(restar, cantidad, nombre, precio);
            }
        }

        /// <summary>
        /// Does nothing when no code is pending. An unknown code throws inside the try, so it is
        /// shown as a notification and not raised.
        /// </summary>
        private void crearTicket(decimal cantidad = 1, string nombre = "", double precio = 0)
        {
            try
            {
                if (!string.IsNullOrEmpty(_vmModuloVentas.idProducto))
                {
                    Producto producto = productosApplication.buscarProductooReceta(_vmModuloVentas.idProducto);
                    if (producto != null)
                    {
                        // For SIVETEL-named products, the caller's reference is appended to the
                        // name and the caller's amount replaces the price. Only this loaded object
                        // is changed before it is passed on.
                        if (producto.Nombre.Contains("SIVETEL"))
                        {
                            producto.Nombre = producto.Nombre + " " + nombre;
                            producto.Precio = precio;
                        }
                        long idTicket; ;
                        // The proposed consecutive number is sent in, and the id the ticket was
                        // stored under comes back in idTicket.
                        ticketsApplication.crearTicket((int)_vmModuloVentas.numTicket, producto, out idTicket, cantidad);
                        _vmModuloVentas.numTicket = idTicket;
                        _vmModuloVentas.ticketCreado = true;
                        // Reloading with the stored id marks the ticket created, so the next code
                        // goes to actualizarTicket.
                        cargarDatos(idTicket);
                    }
                    else
                    {
                        throw new Exception("Producto no existe");
                    }
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        /// <summary>
        /// Adds to or subtracts from the stored ticket, then reloads the same ticket. It looks up
        /// the product the same way crearTicket does.
        /// </summary>
        private void actualizarTicket(bool restar = false, decimal cantidad = 1, string nombre = "", double precio = 0)
        {
            try
            {
                if (!string.IsNullOrEmpty(_vmModuloVentas.idProducto))
                {
                    Producto producto = productosApplication.buscarProductooReceta(_vmModuloVentas.idProducto);
                    if (producto != null)
                    {
                        if (producto.Nombre.Contains("SIVETEL"))
                        {
                            producto.Nombre = producto.Nombre + " " + nombre;
                            producto.Precio = precio;
                        }
                        // Gramaje.Value reads the nullable flag directly, and a missing value
                        // would throw inside the try. The discount handler calls the same method
                        // with true and a discounted price in these last two places.
                        ticketsApplication.actualizarTicket((int)_vmModuloVentas.numTicket, producto, restar, cantidad, producto.Gramaje.Value, 0);
                        cargarDatos(_vmModuloVentas.numTicket);
                    }
                    else
                    {
                        throw new Exception("Ocurrió un error al buscar el producto");
                    }
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        private void cancelarTicket(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a stored ticket can be cancelled. A new ticket with no rows is left as it
                // is.
                if (_vmModuloVentas.ticketCreado == true)
                {
                    ticketsApplication.cancelarTicket((int)_vmModuloVentas.numTicket);
                    // After cancelling, a new ticket number is loaded.
                    cargarDatos();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        public void ultimoTicket(object sender, RoutedEventArgs e)
        {
            
        }

        //Eliminar producto de ticket
        public void elimimarProducto(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dtg.SelectedItem != null)
                {
                    // The selected row itself, so a sorted grid still names the right line.
                    string idProducto = ((TicketCancelacionesReembolso)dtg.SelectedItem).Codigo;
                    if (idProducto == "RECARGAS" || idProducto == "PAGOSERVICIOSS")
                    {
                        throw new Exception(idProducto + " no se puede modificar debes terminar la transacción");
                    }
                    // The call reports whether the ticket became empty. An empty ticket makes the
                    // screen start a new one; otherwise the same ticket is reloaded.
                    bool ticketvacio = ticketsApplication.eliminarProductodeTicket((int)_vmModuloVentas.numTicket, idProducto);
                    if (ticketvacio)
                    {
                        cargarDatos();
                    }
                    else
                    {
                        cargarDatos(_vmModuloVentas.numTicket);
                    }
                }
                else
                {
                    notificacion = new notificacion("Error", "Seleccióna un producto del ticket", "info");
                    notificacion.Show();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        //--------------------------------- Eventos de botones --------------------------------//

        //teclas
        private void detectarTeclas(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F6:
                    elimimarProducto(sender, new RoutedEventArgs());
                    break;
                case Key.F7:
                    cancelarTicket(sender, new RoutedEventArgs());
                    break;
                case Key.F8:
                    ultimoTicket(sender, new RoutedEventArgs());
                    break;
                case Key.F9:
                    nuevoTicket(sender, new RoutedEventArgs());
                    break;
                case Key.Tab:
                    // Tab moves focus to the grid and selects its last row, so the plus and minus
                    // keys act on a row. For example, with 3 rows index 2 is selected.
                    if (dtg.Items.Count > 0)
                    {
                        dtg.Focus();
                        dtg.SelectedIndex = dtg.Items.Count - 1;
                    }
                    break;
                case Key.F3:
                    ventanas(btnProductos, new RoutedEventArgs());
                    break;
                case Key.F4:
                    ventanas(btnInventario, new RoutedEventArgs());
                    break;
                case Key.F5:
                    ventanas(btnDescuentos, new RoutedEventArgs());
                    break;
                case Key.F11:
                    ventanas(btnBuscar, new RoutedEventArgs());
                    break;
                case Key.F12:
                    ventanas(btnPagar, new RoutedEventArgs());
                    break;
                // Both the keypad plus and the main-keyboard plus add one more of the selected
                // row. The minus keys below do the same for subtracting.
                case Key.Add:
                    agregarProducto();
                    break;
                case Key.OemPlus:
                    agregarProducto();
                    break;
                case Key.OemMinus:
                    restarProducto();
                    break;
                case Key.Subtract:
                    restarProducto();
                    break;
            }

            // The modifiers must be exactly Control, so Control+Shift+S opens nothing.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.S)
            {
                ventanas(btnServicios, new RoutedEventArgs());
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.R)
            {
                ventanas(btnRecargas, new RoutedEventArgs());
            }

        }

        //nuevo ticket
        private void nuevoTicket(object sender, RoutedEventArgs e)
        {
            cargarDatos();
            _vmModuloVentas.ticketCreado = false;
        }

        //ventanas emergentes
        private void ventanas(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // The F keys reach here too; a button disabled for the user's level opens nothing.
            if (!btn.IsEnabled)
            {
                return;
            }
            switch (btn.Name)
            {
                case "btnReemCancelacion":
                    // This option also checks the user level here, besides the enabled check
                    // above.
                    if (Settings.Default.NivelUsuario != "Vendedor")
                    {
                        VentanaEmergenteVentas ventanaEmergenteVentas = new VentanaEmergenteVentas(new Tickets(), "Tickets", 910, 620);
                        ventanaEmergenteVentas.ShowDialog();
                    }
                    else
                    {
                        notificacion = new notificacion("Error", "No cuentas con los permisos", "error");
                        notificacion.Show();
                    }
                    break;
                case "btnProductos":
                    VentanaEmergenteVentas ventanaEmergenteVentas2 = new VentanaEmergenteVentas(new Productos(), "Productos", 910, 620);
                    ventanaEmergenteVentas2.ShowDialog();
                    break;
                case "btnInventario":
                    VentanaEmergenteVentas ventanaEmergenteVentas3 = new VentanaEmergenteVentas(new Inventarios(), "Inventarios", 910, 620);
                    ventanaEmergenteVentas3.ShowDialog();
                    break;
                case "btnDescuentos":
                    Descuentos descuentos = new Descuentos();
                    descuentos.ShowDialog();
                    break;
                case "btnBuscar":
                    BusquedaDeProductos busquedaDeProductos = new BusquedaDeProductos();
                    // ShowDialog returns a nullable bool; only an accepted dialog puts its product
                    // on the ticket.
                    if (busquedaDeProductos.ShowDialog().Value)
                    {
                        // The chosen product's id becomes the pending code and follows the same
                        // path as a typed one.
                        _vmModuloVentas.idProducto = busquedaDeProductos.productoSeleccionado.IdProducto.ToString();
                        txtCodigoEnter();
                    }
                    break;
                case "btnPagar":
                    // The payment dialog receives the current total and returns the split by
                    // method, the client and the points.
                    Cobro cobro = new Cobro(_vmModuloVentas.total);
                    if (cobro.ShowDialog().Value)
                    {
                        try
                        {
                            // Cash is recorded as the amount handed over minus the change. For
                            // example, a total of 85 paid with 100 in cash and 15 in change
                            // records 85. The returned sale number is used for printing and for
                            // the reprint.
                            long numventa = ventasApplication.RegistrarVenta(Settings.Default.NombreUsuario, (int)_vmModuloVentas.numTicket, _vmModuloVentas.total, cobro._vmCobro.Efectivo - cobro._vmCobro.Cambio, cobro._vmCobro.Tarjeta, false, cobro._vmCobro.Transferencia, cobro._vmCobro.Cliente.id, cobro._vmCobro.Puntos);
                            // When both settings are on, the drawer opens before the ticket
                            // prints.
                            if (Settings.Default.AperturaCajon)
                                new ImpresionServicio().AbrirCajon();
                            if (Settings.Default.TicketVenta)
                            {
                                ImpresionServicio impresionServicio = new ImpresionServicio();
                                // The printout takes the cash handed over and the change as
                                // separate values. Points are printed only when
                                // PorcentajeValorPuntos is above 0.
                                impresionServicio.impticket("prueba de impresion", _vmModuloVentas.data, _vmModuloVentas.total, cobro._vmCobro.Efectivo, cobro._vmCobro.Tarjeta, cobro._vmCobro.Transferencia, cobro._vmCobro.Cambio, (int)numventa, ventasApplication.consecutivoVentaDelDia(), false, 0, false, false, Settings.Default.UsaComision, Settings.Default.Comision, Settings.Default.PorcentajeValorPuntos > 0, cobro._vmCobro.puntosAcumulados, cobro._vmCobro.puntosUtilizados, cobro._vmCobro.saldoPuntos, cobro._vmCobro.Puntos);
                            }

                            // The paid values are copied before cargarDatos replaces the ticket
                            // number and total, so Button_Click can reprint this sale later.
                            _vmModuloVentas.numUTicket = _vmModuloVentas.numTicket;
                            _vmModuloVentas.tarjetaUT = cobro._vmCobro.Tarjeta;
                            _vmModuloVentas.cambioUT = cobro._vmCobro.Cambio;
                            _vmModuloVentas.efectivoUT = cobro._vmCobro.Efectivo;
                            _vmModuloVentas.totalUT = _vmModuloVentas.total;
                            _vmModuloVentas.transferenciaUT = cobro._vmCobro.Transferencia;
                            _vmModuloVentas.NumVentaUT = numventa;

                            _vmModuloVentas.numVentaConsecutivoVenta = ventasApplication.consecutivoVentaDelDia() ;
                            // A paid ticket is done, so a new one is loaded.
                            cargarDatos();
                        }
                        catch (Exception ex)
                        {
                            notificacion = new notificacion("Error", ex.Message, "error");
                            notificacion.Show();
                        }
                    }
                    break;
                case "btnCaja":
                    VentanaEmergenteVentas ventanaEmergenteVentas4 = new VentanaEmergenteVentas(new IngresoRetiroCaja(), "Movimiento", 410, 210);
                    ventanaEmergenteVentas4.ShowDialog();
                    break;
                // Every failure here is logged and shown as an unconfigured module. That includes
                // Consultar, the dialog, and a monto that double.Parse cannot read.
                case "btnRecargas":
                    try
                    {
                        SivetelApplication sivetelApplication = new SivetelApplication();
                        // Consultar runs before the top-up dialog opens.
                        sivetelApplication.Consultar(false);
                        RecargasSivetel recargasSivetel = new RecargasSivetel();
                        if (recargasSivetel.ShowDialog().Value)
                        {
                            Data data = recargasSivetel.dataRecarga;
                            _vmModuloVentas.idProducto = "RECARGAS";
                            // The RECARGAS product is added with the top-up reference and amount.
                            // These apply through the SIVETEL branch of crearTicket or
                            // actualizarTicket when its stored name contains SIVETEL.
                            txtCodigoEnter(false,data.referencia,double.Parse(data.monto));

                        }
                        else
                        {
                            // A cancelled or failed top-up dialog adds nothing to the ticket.
                            notificacion = new notificacion("Ocurrió un error", "No se realizó la recarga", "error");
                            notificacion.Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        RegistroLogs registroLogs = new RegistroLogs();
                        registroLogs.guardarGeneralesLog($"{DateTime.Now} {ex.Message}");
                        notificacion = new notificacion("Ocurrió un error", "Módulo no se ha configurado", "error");
                        notificacion.Show();
                    }
                    break;
                case "btnServicios":
                    try
                    {
                        // Handled the same way as top-ups, with PAGOSERVICIOSS as the product
                        // code.
                        SivetelApplication sivetelApplication = new SivetelApplication();
                        sivetelApplication.Consultar(false);
                        PagoServiciosSivetel pagoServiciosSivetel = new PagoServiciosSivetel();
                        if (pagoServiciosSivetel.ShowDialog().Value)
                        {
                            Data data = pagoServiciosSivetel.dataPago;
                            _vmModuloVentas.idProducto = "PAGOSERVICIOSS";
                            txtCodigoEnter(false,data.referencia, double.Parse(data.monto));

                        }
                        else
                        {
                            notificacion = new notificacion("Ocurrió un error", "No se realizó el pago", "error");
                            notificacion.Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        RegistroLogs registroLogs = new RegistroLogs();
                        registroLogs.guardarGeneralesLog($"{DateTime.Now} {ex.Message}");
                        notificacion = new notificacion("Ocurrió un error", "Módulo no se ha configurado", "error");
                        notificacion.Show();
                    }
                    break;
                default:
                    break;
            }
        }

        //agregar productos
        private void agregarProducto()
        {
            try
            {
                if (dtg.SelectedItem != null)
                {
                    int index = dtg.SelectedIndex;
                    string idProducto = ((TicketCancelacionesReembolso)dtg.SelectedItem).Codigo;
                    // Top-up and service rows carry a reference and amount from their transaction,
                    // so their quantity cannot be changed here.
                    if (idProducto == "RECARGAS" || idProducto == "PAGOSERVICIOSS")
                    {
                        throw new Exception(idProducto + " no se puede modificar debes terminar la transacción");
                    }
                    _vmModuloVentas.idProducto = idProducto.ToString();
                    txtCodigoEnter();
                    dtg.Focus();
                    // The reload replaces the grid rows. Restoring the old index keeps the same
                    // position selected so the key can be pressed again.
                    dtg.SelectedIndex = index;
                    dtg.SelectionMode = DataGridSelectionMode.Single;
                }
                else
                {
                    notificacion = new notificacion("Error", "Seleccióna un producto del ticket", "info");
                    notificacion.Show();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        /// <summary>
        /// Same as agregarProducto but subtracts, and it does not reset the selection mode.
        /// </summary>
        private void restarProducto()
        {
            try
            {
                if (dtg.SelectedItem != null)
                {
                    int index = dtg.SelectedIndex;
                    string idProducto = ((TicketCancelacionesReembolso)dtg.SelectedItem).Codigo;
                    if (idProducto == "RECARGAS" || idProducto == "PAGOSERVICIOSS")
                    {
                        throw new Exception(idProducto + " no se puede modificar debes terminar la transacción");
                    }
                    _vmModuloVentas.idProducto = idProducto.ToString();
                    txtCodigoEnter(true);
                    dtg.Focus();
                    dtg.SelectedIndex = index;
                }
                else
                {
                    notificacion = new notificacion("Error", "Seleccióna un producto del ticket", "info");
                    notificacion.Show();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        /// <summary>
        /// Returns 1 unless the product is sold by weight. In that case the Gramaje dialog opens at
        /// quantity 1 and returns the quantity entered. For example, at a price of 120 the dialog
        /// opens with a sale of 120; entering 0.5 returns 0.5, and cancelling keeps 1. An unknown
        /// code also returns 1, and the later lookup reports the error.
        /// </summary>
        private decimal validarGramaje()
        {
            decimal  cantidad = 1;
            if (!string.IsNullOrEmpty(_vmModuloVentas.idProducto))
            {
                // This uses detalleProducto, while crearTicket and actualizarTicket use
                // buscarProductooReceta.
                Producto producto = productosApplication.detalleProducto(_vmModuloVentas.idProducto);
                if (producto != null)
                {
                    if (producto.Gramaje.Value)
                    {
                        // Venta starts as quantity times price, which is the price itself for
                        // quantity 1.
                        vmGramaje gramaje = new vmGramaje()
                        {
                            NombreProducto = producto.Nombre,
                            Cantidad = cantidad,
                            Precio = producto.Precio,
                            Venta = ((double)cantidad * producto.Precio)
                        };
                        Gramaje _gramaje = new Gramaje(gramaje);
                        _gramaje.ShowDialog();
                        if (_gramaje.DialogResult.Value)
                        {
                            cantidad = _gramaje._data.Cantidad;
                        }
                    }
                }
            }
            return cantidad;
        }
        /// <summary>
        /// Lets only the Administrador level reprint the last paid ticket. Rows are reloaded by
        /// numUTicket, and the amounts come from the values saved after payment.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (Settings.Default.NivelUsuario == "Administrador")
            {
                ImpresionServicio impresionServicio = new ImpresionServicio();
                List<TicketCancelacionesReembolso> data = ticketsApplication.constTicketCR(_vmModuloVentas.numUTicket);
                // The sale consecutive passed is read at reprint time, not the value from when the
                // sale was paid.
                impresionServicio.impticket("prueba de impresion", data, _vmModuloVentas.totalUT, _vmModuloVentas.efectivoUT, _vmModuloVentas.tarjetaUT, _vmModuloVentas.transferenciaUT, _vmModuloVentas.cambioUT, (int)(_vmModuloVentas.NumVentaUT), ventasApplication.consecutivoVentaDelDia(), false, 0, false, true, Settings.Default.UsaComision, Settings.Default.Comision, false, 0, 0, 0, 0);
            }
        }

        //descuento por producto o a todo el ticket
        private void btnDescuento_Click(object sender, RoutedEventArgs e)
        {
            ModalGenerico modalGenerico = new ModalGenerico("Indica el porcentaje", true, "Descuento", 300, 150, 10);
            modalGenerico.ShowDialog();
            if (modalGenerico.DialogResult.Value)
            {
                bool autorizado = true;
                if (Settings.Default.NivelUsuario != "Administrador")
                {
                    Autorizacion autorizacion = new Autorizacion($"Aplicar descuento del {modalGenerico._ValorInt}");
                    autorizacion.ShowDialog();
                    autorizado = autorizacion.Autorizado;
                }
                // A button with a row code in CommandParameter discounts only that row. A null
                // parameter discounts every row.
                string idproducto = (string)((Button)sender).CommandParameter;
                if (idproducto != null && autorizado)
                {
                    // FirstOrDefault picks the first row with that code, and its fields are read
                    // right away.
                    TicketCancelacionesReembolso renglon = _vmModuloVentas.data.Where(d => d.Codigo == idproducto).FirstOrDefault();
                    // aplicarDescuento computes the new unit price from the code, quantity, price
                    // and percentage. That price is then written back through actualizarTicket
                    // with the true flag.
                    double precioDescuento = ticketsApplication.aplicarDescuento(renglon.Codigo, renglon.Cantidad.Value, (double)renglon.Precio.Value, true, modalGenerico._ValorInt);
                    Producto producto = productosApplication.detalleProducto(renglon.Codigo);
                    ticketsApplication.actualizarTicket((int)_vmModuloVentas.numTicket, producto, false, renglon.Cantidad.Value, true, precioDescuento);
                }
                else if (autorizado)
                {
                    // The loop walks the list already loaded in the view model while each row is
                    // written to storage. The list is reloaded once, after the loop.
                    foreach (TicketCancelacionesReembolso renglon in _vmModuloVentas.data)
                    {
                        double precioDescuento = ticketsApplication.aplicarDescuento(renglon.Codigo, renglon.Cantidad.Value, (double)renglon.Precio.Value, true, modalGenerico._ValorInt);
                        Producto producto = productosApplication.detalleProducto(renglon.Codigo);
                        ticketsApplication.actualizarTicket((int)_vmModuloVentas.numTicket, producto, false, renglon.Cantidad.Value, true, precioDescuento);
                    }
                }
                // This reloads from storage so the grid and total show the discounted prices.
                // A fresh ticket that is not created yet is reloaded as fresh.
                cargarDatos(_vmModuloVentas.ticketCreado ? (int)_vmModuloVentas.numTicket : 0);
            }
        }

        //imprimir nota del ticket actual
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ImpresionServicio impresionServicio = new ImpresionServicio();
            impresionServicio.ImpNota("prueba de impresion", _vmModuloVentas.data, _vmModuloVentas.total, (int)_vmModuloVentas.numTicket, false);
        }
    }
}
