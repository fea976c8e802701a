/*
 * A WPF point-of-sale screen where the user builds a sales ticket from product codes, changes line
 * quantities, switches between open tickets, applies discounts and takes payment. Every handler
 * works through _vmModuloVentas, which holds the current ticket number, the ticketCreado flag, the
 * pending idProducto, the ticket lines and the totals. A code typed, searched or picked from the
 * grid goes to txtCodigoEnter, then to validarGramaje for the quantity, then to crearTicket or
 * actualizarTicket. Those methods call cargarDatos, which rebuilds the view model and clears
 * idProducto. Function keys go through detectarTeclas to the same handlers the buttons use.
 */
using LiveCharts;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Venta.xaml
    /// </summary>
    public partial class Venta : UserControl
    {
        /// <summary>
        /// Shared state for all handlers; cargarDatos makes it the DataContext, so bindings only
        /// see it after the first reload.
        /// </summary>
        private vmModuloVentas _vmModuloVentas;
        public Venta()
        {
            InitializeComponent();
            // The view model is built before Loaded runs, because UserControl_Loaded calls
            // cargarDatos, which writes into it.
            _vmModuloVentas = new vmModuloVentas();
        }
        /// <summary>
        /// Each control instance creates its own service objects, and every ticket, product,
        /// register and sale operation below goes through them.
        /// </summary>
        private Auxiliares auxiliares = new Auxiliares();
        private TicketsApplication ticketsApplication = new TicketsApplication();
        private CajasApplication cajasApplication = new CajasApplication();
        private ProductosApplication productosApplication = new ProductosApplication();
        private VentasApplication ventasApplication = new VentasApplication();
        private bool _separada = false;
        /// <summary>
        /// Holds only the most recent notification; each error or info message replaces the
        /// reference.
        /// </summary>
        private Modal.notificacion notificacion;
        private Modal.VentanaEmergenteVentas ventanaEmergenteVenta;
        /// <summary>
        /// Same setup as the parameterless constructor, and it also stores the separada flag.
        /// </summary>
        public Venta(bool separada ) {
            InitializeComponent();
            _vmModuloVentas= new vmModuloVentas();
            _separada = separada;
        }
        #region funcionalidad botones
        /// <summary>
        /// Setting Handled from the helper's result swallows keys the helper rejects. The event is
        /// then passed to detectarTeclas, so shortcuts also work while this box has focus.
        /// </summary>
        private void txt_KeyDown_numeros(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
            detectarTeclas(sender, e);
        }
        /// <summary>
        /// Crear el ticket
        /// </summary>
        private void crearTicket(decimal cantidad = 1, string nombre = "", double precio = 0)
        {
            // Runs only when idProducto is set, so an empty code does nothing. The current
            // numTicket goes to the service, which returns the actual ticket number through the
            // out parameter. That number becomes numTicket and ticketCreado turns true, so later
            // codes update this ticket instead of creating another.
            try
            {
                if (!string.IsNullOrEmpty(_vmModuloVentas.idProducto))
                {
                    var producto = productosApplication.buscarProductooReceta(_vmModuloVentas.idProducto);
                    if (producto != null)
                    {
                        // Recharge and service-payment products (names containing "SIVETEL") get
                        // the caller's text added to the name and use the caller's price instead
                        // of the catalog price. For example, a reference and an amount of 50
                        // become part of the name and price 50.
                        if (producto.Nombre.Contains("SIVETEL"))
                        {
                            producto.Nombre = producto.Nombre + " " + nombre;
                            producto.Precio = precio;
                        }
                        ticketsApplication.crearTicket((int)_vmModuloVentas.numTicket, producto, out long ticket, cantidad);
                        _vmModuloVentas.numTicket = ticket;
                        _vmModuloVentas.ticketCreado = true;
                        cargarDatos(ticket);
                    }
                    else
                    {
                        // Thrown into this method's own catch, so a missing product shows up as an
                        // error notification rather than escaping.
                        throw new Exception("Producto no existe");
                    }
                }
            }
            catch (Exception e)
            {
                // Focus goes back to the code box so the next scan or typed code lands there after
                // the error.
                notificacion = new Modal.notificacion("Error", e.Message, "error");
                notificacion.Show();
                txtCodigo.Focus();
            }
        }
        /// <summary>
        /// Adds or, with restar true, subtracts cantidad of the product on the ticket already open
        /// in numTicket. The product's Gramaje flag is read with .Value, so a null flag throws here
        /// and the catch below reports it.
        /// </summary>
        private void actualizarTicket(bool restar = false, decimal cantidad = 1, string nombre = "", double precio = 0)
        {
            try
            {
                if (!string.IsNullOrEmpty(_vmModuloVentas.idProducto))
                {
                    var producto = productosApplication.buscarProductooReceta(_vmModuloVentas.idProducto);

                    if (producto != null)
                    {
                        if (producto.Nombre.Contains("SIVETEL"))
                        {
                            producto.Nombre = producto.Nombre + " " + nombre;
                            producto.Precio = precio;
                        }
                        ticketsApplication.actualizarTicket((int)_vmModuloVentas.numTicket, producto, restar, cantidad, producto.Gramaje.Value);
                        // Reloads the same ticket number, which keeps ticketCreado true in
                        // cargarDatos.
                        cargarDatos(_vmModuloVentas.numTicket);
                    }
                    else
                    {
                        throw new Exception("Ocurrió un error al buscar el producto");
                    }
                }
            }
            catch (Exception e)
            {
                notificacion = new Modal.notificacion("Error", e.Message, "error");
                notificacion.Show();
                txtCodigo.Focus();
            }
        }
        private void cmbTicketsAbiertos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is the "Tickets abiertos" placeholder with ticket 0 that cargarDatos
            // inserts. cargarDatos also sets SelectedIndex to 0, which fires this handler again,
            // and this guard stops that from reloading.
            if (cmbTicketsAbiertos.SelectedIndex != -1 && cmbTicketsAbiertos.SelectedIndex != 0)
            {
                if ((int)cmbTicketsAbiertos.SelectedValue != 0)
                {
                    // Loading an existing open ticket marks it created, so codes entered next are
                    // added to it through actualizarTicket.
                    cargarDatos((int)cmbTicketsAbiertos.SelectedValue);
                    _vmModuloVentas.ticketCreado = true;
                }
            }
        }
        private void cancelarTicket(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is cancelled for a fresh, not-yet-created ticket. After cancelling,
                // cargarDatos(0) moves to the next consecutive fresh ticket.
                if (_vmModuloVentas.ticketCreado)
                {
                    ticketsApplication.cancelarTicket((int)_vmModuloVentas.numTicket);
                    cargarDatos(0);
                }
            }
            catch (Exception ex)
            {
                notificacion = new Modal.notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }
        public void ultimoTicket(object sender, RoutedEventArgs e)
        {
            // Selecting the last combo entry fires SelectionChanged, which loads that ticket. When
            // only the placeholder exists, Count - 1 is 0 and the handler ignores it.
            cmbTicketsAbiertos.SelectedIndex = cmbTicketsAbiertos.Items.Count - 1;
        }
        public void elimimarProducto(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dtg.SelectedItem != null)
                {
                    // The selected row itself, so a sorted grid still names the right line.
                    var codigo = ((TicketCancelacionesReembolso)dtg.SelectedItem).Codigo;

                    // Recharge and service-payment lines cannot be removed from the ticket; the
                    // exception becomes an error notification.
                    if (codigo == "RECARGAS" || codigo == "PAGOSERVICIOSS")
                        throw new Exception(codigo + " no se puede modificar debes terminar la transacción");

                    // When the service returns true the screen resets to a fresh ticket; when it
                    // returns false the same ticket is reloaded to show the remaining lines.
                    if (ticketsApplication.eliminarProductodeTicket((int)_vmModuloVentas.numTicket, codigo))
                        cargarDatos(0);
                    else
                        cargarDatos(_vmModuloVentas.numTicket);
                }
                else
                {
                    notificacion = new Modal.notificacion("Error", "Seleccióna un producto del ticket", "info");
                    notificacion.Show();

                }
            }
            catch (Exception ex)
            {


                notificacion = new Modal.notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }
        private void ventanas(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // The F keys reach here too; a button disabled for the user's level opens nothing.
            if (!button.IsEnabled)
            {
                return;
            }
            // The products window is built up front. btnProductos shows it as is, and
            // btnInventario replaces it before showing.
            var ventana = new Modal.VentanaEmergenteVentas( new Productos(), "Productos", 910, 620);

            switch (button.Name)
            {
                case "btnReemCancelacion":
                    // Any level other than "Vendedor" may open the tickets report for refunds and
                    // cancellations.
                    if (Properties.Settings.Default.NivelUsuario != "Vendedor")
                    {
                        var ventanaTickets = new Modal.VentanaEmergenteVentas(new ReportesControles.Tickets(), "Tickets", 910, 620);
                        ventanaTickets.ShowDialog();
                    }
                    else
                    {
                        notificacion = new Modal.notificacion("Error", "No cuentas con los permisos", "error");
                        notificacion.Show();
                    }
                    break;
                case "btnProductos":
                    ventana.ShowDialog();
                    break;
                case "btnInventario":
                    ventana = new Modal.VentanaEmergenteVentas(new Inventarios(), "Inventarios", 910, 620);
                    ventana.ShowDialog();
                    break;
                case "btnDescuentos":
                    var _Descuentos = new Descuentos();
                    _Descuentos.ShowDialog();
                    break;
                case "btnBuscar":
                    Modal.BusquedaDeProductos busquedaDeProductos = new Modal.BusquedaDeProductos();
                    txtCodigo.Focus();
                    // On acceptance the chosen product's id becomes idProducto and goes through
                    // txtCodigoEnter, exactly like a typed code.
                    if (busquedaDeProductos.ShowDialog().Value)
                    {
                        _vmModuloVentas.idProducto = busquedaDeProductos.productoSeleccionado.IdProducto.ToString();
                        txtCodigoEnter();
                    }

                    break;
                case "btnPagar":
                    var cobro = new Modal.Cobro(_vmModuloVentas.total);
                    txtCodigo.Focus();
                    // && binds tighter than ||, so the sale goes ahead if the payment dialog
                    // returns true, or if the total is 0 and the ticket has lines. The dialog is
                    // always shown first, because ShowDialog is evaluated before the other test.
                    if (cobro.ShowDialog().Value || _vmModuloVentas.total == 0 && _vmModuloVentas.data.Count > 0)
                    {
                        try
                        {
                            // The cash recorded is Efectivo minus Cambio, meaning the cash
                            // actually kept. For example, a total of 80 paid with 100 and given 20
                            // change records 80. The returned sale number is used for printing and
                            // for the last-sale fields.
                            var ticketVenta = ventasApplication.RegistrarVenta(Properties.Settings.Default.NombreUsuario, (int)_vmModuloVentas.numTicket, _vmModuloVentas.total,
                    cobro._vmCobro.Efectivo - cobro._vmCobro.Cambio, cobro._vmCobro.Tarjeta, false, cobro._vmCobro.Transferencia, cobro._vmCobro.Cliente.id, cobro._vmCobro.Puntos);
                            // Opening the cash drawer and printing the receipt each depend on
                            // their own setting, so either can happen without the other.
                            if (Properties.Settings.Default.AperturaCajon)
                                new ImpresionServicio().AbrirCajon();
                            if (Properties.Settings.Default.TicketVenta)
                            {
                                ImpresionServicio imp = new ImpresionServicio();
                                imp.impticket("prueba de impresion", _vmModuloVentas.data, _vmModuloVentas.total, cobro._vmCobro.Efectivo, cobro._vmCobro.Tarjeta, cobro._vmCobro.Transferencia, cobro._vmCobro.Cambio, (int)ticketVenta,
                                    ventasApplication.consecutivoVentaDelDia(), false, 0, false, false, Properties.Settings.Default.UsaComision, Properties.Settings.Default.Comision,
                                    Properties.Settings.Default.PorcentajeValorPuntos > 0, cobro._vmCobro.puntosAcumulados, cobro._vmCobro.puntosUtilizados, cobro._vmCobro.saldoPuntos, cobro._vmCobro.Puntos);
                            }
                            // These "UT" fields keep the finished sale's data, so Button_Click can
                            // reprint it after cargarDatos has moved to a new ticket.
                            _vmModuloVentas.numUTicket = _vmModuloVentas.numTicket;
                            _vmModuloVentas.tarjetaUT = cobro._vmCobro.Tarjeta;
                            _vmModuloVentas.cambioUT = cobro._vmCobro.Cambio;
                            _vmModuloVentas.efectivoUT = cobro._vmCobro.Efectivo;
                            _vmModuloVentas.totalUT = _vmModuloVentas.total;
                            _vmModuloVentas.transferenciaUT = cobro._vmCobro.Transferencia;
                            _vmModuloVentas.NumVentaUT = ticketVenta;
                            _vmModuloVentas.numVentaConsecutivoVenta = ventasApplication.consecutivoVentaDelDia();
                            // With no argument the screen resets to the next consecutive fresh
                            // ticket, leaving the paid ticket behind.
                            cargarDatos();
                        }
                        catch (Exception error)
                        {
                            notificacion = new Modal.notificacion("Error", error.Message, "error");
                            notificacion.Show();
                        }

                    }

                    break;
                case "btnCaja":
                    // Opens the cash movement dialog in a smaller window; nothing on this screen
                    // is reloaded afterwards.
                    ventana = new Modal.VentanaEmergenteVentas(new Modal.IngresoRetiroCaja(), "Movimiento", 410, 210);
                    ventana.ShowDialog();
                    break;
                case "btnRecargas":
                    try
                    {
                        SivetelApplication sivetel = new SivetelApplication();
                        // Consultar runs before the dialog. Any exception, here, in the dialog or
                        // in parsing the amount, is logged with a timestamp and reported as the
                        // module not being configured.
                        sivetel.Consultar(false);
                        var _RecargasSivetel = new RecargasSivetel();
                        if (_RecargasSivetel.ShowDialog().Value)
                        {
                            cNegocio.Modelos.Data ventaSivetel = _RecargasSivetel.dataRecarga;
                            // The fixed code "RECARGAS" picks the recharge product, and the
                            // reference and parsed amount become the name suffix and price through
                            // the SIVETEL branch of crearTicket and actualizarTicket. double.Parse
                            // uses the current culture.
                            _vmModuloVentas.idProducto = "RECARGAS";
                            txtCodigoEnter(false, ventaSivetel.referencia, double.Parse(ventaSivetel.monto));
                        }
                        else
                        {
                            notificacion = new Modal.notificacion("Ocurrió un error", "No se realizó la recarga", "error");
                            notificacion.Show();
                        }
                    }
                    catch (Exception err)
                    {
                        RegistroLogs registroLogs = new RegistroLogs();
                        registroLogs.guardarGeneralesLog($"{DateTime.Now} {err.Message}");
                        notificacion = new Modal.notificacion("Ocurrió un error", "Módulo no se ha configurado", "error");
                        notificacion.Show();
                    }
                    break;
                case "btnServicios":
                    try
                    {
                        SivetelApplication sivetel = new SivetelApplication();
                        // Same flow as recharges, using the payment dialog and the fixed code
                        // "PAGOSERVICIOSS".
                        sivetel.Consultar(false);
                        var _ServiciosSivetel = new PagoServiciosSivetel();
                        if (_ServiciosSivetel.ShowDialog().Value)
                        {
                            cNegocio.Modelos.Data ventaSivetel = _ServiciosSivetel.dataPago;
                            _vmModuloVentas.idProducto = "PAGOSERVICIOSS";
                            txtCodigoEnter(false, ventaSivetel.referencia, double.Parse(ventaSivetel.monto));
                        }
                        else
                        {
                            notificacion = new Modal.notificacion("Ocurrió un error", "No se realizó el pago", "error");
                            notificacion.Show();
                        }
                    }
                    catch (Exception err)
                    {
                        RegistroLogs registroLogs = new RegistroLogs();
                        registroLogs.guardarGeneralesLog($"{DateTime.Now} {err.Message}");
                        notificacion = new Modal.notificacion("Ocurrió un error", "Módulo no se ha configurado", "error");
                        notificacion.Show();
                    }
                    break;
            }
        }
        private void detectarTeclas(object sender, KeyEventArgs e)
        {
            // The F3, F4, F5, F11 and F12 keys pass the matching button as sender, so the
            // IsEnabled check in ventanas also blocks shortcuts for buttons disabled at load.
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
                    // Tab moves focus to the grid and selects its last line, ready for the +/-
                    // keys or F6.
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
                // Both the numeric keypad key and the main keyboard key add one unit of the
                // selected line, or the weighed amount for a weighed product.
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
                case Key.Escape:
                    // Escape closes the emergent sales window if one is set, and keeps this
                    // control visible.
                    this.Visibility = Visibility.Visible;
                    ventanaEmergenteVenta?.Close();
                    break;


            }
            // Checked after the switch; Modifiers must be exactly Control, so Ctrl+Shift+S does
            // not trigger it.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.S)
            {
                ventanas(btnServicios, new RoutedEventArgs());
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.R)
            {
                ventanas(btnRecargas, new RoutedEventArgs());
            }
        }

        private void nuevoTicket(object sender, RoutedEventArgs e)
        {
            // cargarDatos() already clears ticketCreado; setting it again leaves the fresh ticket
            // ready to be created by the next code.
            cargarDatos();
            _vmModuloVentas.ticketCreado = false;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Disabling these buttons for the "Vendedor" level also blocks their F-key shortcuts,
            // because ventanas returns early for a disabled button.
            if (Properties.Settings.Default.NivelUsuario == "Vendedor")
            {
                btnDescuentos.IsEnabled = false;
                btnInventario.IsEnabled = false;
                btnProductos.IsEnabled = false;
            }
            cargarDatos();
            // An idCaja of 0 means no register is open. The user must enter opening cash;
            // otherwise the whole control stays disabled.
            if (Properties.Settings.Default.idCaja == 0)
            {
                var ventana = new Modal.IngresoEfectivo(1);
                ventana.ShowDialog();
                if (ventana.DialogResult.Value)
                {
                    this.IsEnabled = true;
                    // The new register id is saved to settings, so later loads skip this prompt.
                    // The entered text is parsed with double.Parse and the current culture.
                    Properties.Settings.Default.idCaja = (int)cajasApplication.abrirCaja(Properties.Settings.Default.IdUsuario, double.Parse(ventana.txtEfectivo.Text)).IdCaja;
                    Properties.Settings.Default.Save();
                }
                else
                {
                    this.IsEnabled = false;
                }
            }
            else
            {
                this.IsEnabled = true;
            }

        }
        private void cargarDatos(long numticket = 0)
        {
            this.DataContext = _vmModuloVentas;
            // A ticket number of 0 means start a fresh ticket at the next consecutive number, not
            // yet created. Any other number loads that ticket as created.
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

            // Sum over nullable totals skips null values and gives 0 for an empty ticket, so Value
            // is always present. For example, lines of 10 and 25.5 give 35.5.
            _vmModuloVentas.total = _vmModuloVentas.data.Sum(d => d.Total).Value;
            // The open-tickets list always starts with the placeholder entry with ticket 0,
            // followed by one entry per open ticket number, shown as its number.
            List<listTicketsAbiertos> listTicketsAbiertos = new List<listTicketsAbiertos>()
            {
                new listTicketsAbiertos()
                {
                    ticket = 0,
                    nomTicket = "Tickets abiertos"
                 }
                
            };
            foreach (var item in ticketsApplication.ticketsAbiertos())
            {
                listTicketsAbiertos listTick = new listTicketsAbiertos
                {
                    nomTicket = item.ToString(),
                    ticket = item
                };
                listTicketsAbiertos.Add(listTick);
            }
            _vmModuloVentas.listTicketsAbiertos = listTicketsAbiertos;
            // Returns the combo to the placeholder; the SelectionChanged guard ignores index 0, so
            // this does not load anything.
            cmbTicketsAbiertos.SelectedIndex = 0;
            txtCodigo.Focus();
            // Clearing the pending code keeps a later txtCodigoEnter from adding the previous
            // product again.
            _vmModuloVentas.idProducto = "";
            
            // Refreshes the day's sale counter shown on screen after every reload.
            _vmModuloVentas.numVentaConsecutivoVenta = ventasApplication.consecutivoVentaDelDia();

        }
        private void txtCodigo_KeyUp(object sender, KeyEventArgs e)
        {
            // Uses KeyUp for Enter, while the F keys and +/- are handled in the KeyDown path.
            if (e.Key == Key.Enter)
            {
                txtCodigoEnter();
            }
        }
        private void txtCodigoEnter(bool restar = false, string nombre = "", double precio = 0)
        {
            // esta funcion es la que valida si el producto lleva gramaje lo valida aqui 
            // ya que el producto tiene un check de gramaje
            decimal gram = validarGramaje();
            // The ticketCreado flag decides between creating the ticket with this first line and
            // updating the open one. The name and price only matter for SIVETEL products.
            if (_vmModuloVentas.ticketCreado)
            {
                actualizarTicket(restar, gram, nombre, precio);
            }
            else
            {
                crearTicket(gram, nombre, precio);
            }
        }
        private void agregarProducto()
        {
            try
            {
                if (dtg.SelectedItem != null)
                {
                    // The index is saved because the reload inside txtCodigoEnter replaces the
                    // grid data, and the selection is restored by position afterwards.
                    int index = dtg.SelectedIndex;
                    var codigo = ((TicketCancelacionesReembolso)dtg.SelectedItem).Codigo;
                    // Recharge and service-payment lines are fixed amounts and cannot have their
                    // quantity changed here.
                    if (codigo == "RECARGAS" || codigo == "PAGOSERVICIOSS")
                        throw new Exception(codigo + " no se puede modificar debes terminar la transacción");
                    _vmModuloVentas.idProducto = codigo.ToString();
                    txtCodigoEnter();
                    dtg.Focus();
                    dtg.SelectedIndex = index;
                    // Extended mode allows multiple rows to be selected in the grid after an
                    // increment.
                    dtg.SelectionMode = DataGridSelectionMode.Extended;
                }
                else
                {
                    notificacion = new Modal.notificacion("Error", "Seleccióna un producto del ticket", "info");
                    notificacion.Show();

                }
            }
            catch (Exception ex)
            {


                notificacion = new Modal.notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }
        /// <summary>
        /// Mirrors agregarProducto but passes restar true, so the quantity from validarGramaje is
        /// subtracted instead of added.
        /// </summary>
        private void restarProducto()
        {
            try
            {
                if (dtg.SelectedItem != null)
                {
                    int index = dtg.SelectedIndex;
                    var codigo = ((TicketCancelacionesReembolso)dtg.SelectedItem).Codigo;
                    if (codigo == "RECARGAS" || codigo == "PAGOSERVICIOSS")
                        throw new Exception(codigo + " no se puede modificar debes terminar la transacción");
                    _vmModuloVentas.idProducto = codigo.ToString();
                    txtCodigoEnter(true);
                    dtg.Focus();
                    dtg.SelectedIndex = index;
                }
                else
                {
                    notificacion = new Modal.notificacion("Error", "Seleccióna un producto del ticket", "info");
                    notificacion.Show();

                }
            }
            catch (Exception ex)
            {


                notificacion = new Modal.notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        /// <summary>
        /// Servicio para saber si el producto requiere pesarse
        /// </summary>
        /// <returns></returns>
        private decimal validarGramaje()
        {
            // Defaults to one unit. Only products whose Gramaje flag is true open the weight
            // dialog, and a cancelled dialog still returns 1.
            decimal cantidad = 1;
            if (!string.IsNullOrEmpty(_vmModuloVentas.idProducto))
            {
                var producto = productosApplication.detalleProducto(_vmModuloVentas.idProducto);
                if (producto != null)
                {
                    if (producto.Gramaje.Value)
                    {
                        // The dialog starts at quantity 1 with Venta equal to the price. For
                        // example, price 120 starts at Venta 120, and entering 0.5 returns 0.5.
                        Modal.Gramaje gramaje = new Modal.Gramaje(new Modal.vmGramaje()
                        {
                            NombreProducto = producto.Nombre,
                            Cantidad = cantidad,
                            Precio = producto.Precio,
                            Venta = (double)cantidad * producto.Precio
                        });
                        gramaje.ShowDialog();
                        if (gramaje.DialogResult.Value)
                        {
                            cantidad = gramaje._data.Cantidad;
                        }
                    }
                }
            }
            return cantidad;
        }

        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only the "Administrador" level can reprint the last sale. The lines are reloaded
            // from numUTicket, and the amounts come from the fields stored when that sale was
            // paid.
            if (Properties.Settings.Default.NivelUsuario== "Administrador")
            {
                ImpresionServicio imp = new ImpresionServicio();
                var data = ticketsApplication.constTicketCR(_vmModuloVentas.numUTicket);
                // Differs from the receipt printed at payment in one flag passed as true, and it
                // sends zeros for all points values.
                imp.impticket("prueba de impresion", data, _vmModuloVentas.totalUT, _vmModuloVentas.efectivoUT, _vmModuloVentas.tarjetaUT, _vmModuloVentas.transferenciaUT, _vmModuloVentas.cambioUT, (int)_vmModuloVentas.NumVentaUT,
                    ventasApplication.consecutivoVentaDelDia(), false, 0, false, true, Properties.Settings.Default.UsaComision, Properties.Settings.Default.Comision, false, 0, 0, 0, 0);
            }
        }

        private void btnDescuento_Click(object sender, RoutedEventArgs e)
        {
            // Asks for a whole-number percentage, which is read back through _ValorInt.
            var modalDescripcion = new Modal.ModalGenerico("Indica el porcentaje", true, "Descuento", 300, 150, 10);
            modalDescripcion.ShowDialog();
            if (modalDescripcion.DialogResult.Value)
            {
                bool autorizado = true;
                // Users other than "Administrador" need an accepted authorization dialog before
                // the discount applies; administrators skip it.
                if (Properties.Settings.Default.NivelUsuario != "Administrador")
                {
                    Modal.Autorizacion autorizacion = new Modal.Autorizacion($"Aplicar descuento del %{modalDescripcion._ValorInt}");
                    autorizacion.ShowDialog();
                    autorizado = autorizacion.DialogResult.Value;
                }
                if (autorizado)
                {
                    // A CommandParameter holding a product code limits the discount to that ticket
                    // line, and a null value applies it to every line.
                    string? idproducto = (string)((Button)sender).CommandParameter;

                    if (idproducto != null)
                    {
                        var producto = _vmModuloVentas.data.Where(d => d.Codigo == idproducto).FirstOrDefault();
                        // The discounted value returned by aplicarDescuento is passed with the
                        // flag true to actualizarTicket, together with the line's current
                        // quantity.
                        double valoruditagra = ticketsApplication.aplicarDescuento(producto.Codigo, producto.Cantidad.Value, (double)producto.Precio.Value, true, modalDescripcion._ValorInt);
                        var productograa = productosApplication.detalleProducto(producto.Codigo);
                        ticketsApplication.actualizarTicket((int)_vmModuloVentas.numTicket, productograa, false, producto.Cantidad.Value, true, valoruditagra);
                    }
                    else
                    {
                        foreach (var producto in _vmModuloVentas.data)
                        {
                            // The loop runs over the line list loaded before the discount; the
                            // list is only replaced by the cargarDatos call after the loop.
                            double valoruditagra = ticketsApplication.aplicarDescuento(producto.Codigo, producto.Cantidad.Value, (double)producto.Precio.Value, true, modalDescripcion._ValorInt);
                            var productograa = productosApplication.detalleProducto(producto.Codigo);
                            ticketsApplication.actualizarTicket((int)_vmModuloVentas.numTicket, productograa, false, producto.Cantidad.Value, true, valoruditagra);
                        }
                    }
                    // The ticket is reloaded afterwards so the grid and total show the new
                    // discounted amounts.
                    // A fresh ticket that is not created yet is reloaded as fresh.
                    cargarDatos(_vmModuloVentas.ticketCreado ? (int)_vmModuloVentas.numTicket : 0);
                }
            }
            
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ImpresionServicio imp = new ImpresionServicio();
            // Prints a note with the current lines, total and ticket number without registering a
            // sale or changing the ticket.
            imp.ImpNota("prueba de impresion", _vmModuloVentas.data, _vmModuloVentas.total, (int)_vmModuloVentas.numTicket, false);
        }
    }
}
