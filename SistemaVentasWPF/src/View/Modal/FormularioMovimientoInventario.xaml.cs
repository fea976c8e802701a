/*
 * Records one inventory movement for a single product from a user control bound to a
 * vmFormularioInventario supplied by the caller. The constructor sets the movement type, date and
 * weight-related visibilities. It also loads unexpired lots when the product tracks expiry, and
 * fills the movement combo. Saving registers the movement, updates or creates the chosen lot, and
 * writes price and cost to the product. For lot-tracked products it then recomputes stock from the
 * lots. Success and errors are reported through notificacion pop-ups.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal;

public partial class FormularioMovimientoInventario : UserControl
{

    notificacion notificacion;
    private vmFormularioInventario _vmFormularioInventario = new ();
    InventarioApplication inventarioApplication = new ();
    CaducidadesApplication caducidadesApplication = new ();
    ProductosApplication productosApplication = new ();
    List<Caducidade> lotes = new List<Caducidade>();
    Auxiliares auxiliares = new();

    public FormularioMovimientoInventario(vmFormularioInventario formularioInventario, int accion = 4)
    {
        InitializeComponent();
         _vmFormularioInventario = formularioInventario;
        _vmFormularioInventario.fecha = DateTime.Now;
        _vmFormularioInventario.existencia = formularioInventario.existencia;
        _vmFormularioInventario.movimiento = accion;// 1 es =  entrada , 2 salida , 3 venta , 4 actualizar
        _vmFormularioInventario.Gramaje = formularioInventario.Gramaje;
        // When Gramaje is true, NoUsaGramaje is Visible and UsaGramaje Collapsed; when it is
        // false, the reverse.
        _vmFormularioInventario.NoUsaGramaje = formularioInventario.Gramaje ? Visibility.Visible : Visibility.Collapsed;
        _vmFormularioInventario.UsaGramaje = formularioInventario.Gramaje ? Visibility.Collapsed : Visibility.Visible;
        // Runs after fecha is set to now, so a found lot's expiry date replaces that default.
        if (_vmFormularioInventario.caducidades)
        {
            ConsLotes();
        }


        DataContext = _vmFormularioInventario;
        // Values 1 to 4 match the codes in the comment on the movement assignment above.
        this.cmbMovimiento.ItemsSource = new List<movimientos>() {
        new movimientos(){movimiento="Entrada",valor=1},
        new movimientos(){movimiento="Salida",valor=2},
        new movimientos(){movimiento="Venta",valor=3},
        new movimientos(){movimiento="Actualizar",valor=4}


        };
    }

    private void ConsLotes()
    {
        // Keeps lots expiring today or later; a lot with no date fails the comparison and is
        // dropped. With none left, the combo stays empty and fecha and lote are unchanged.
        // Otherwise the first returned lot is preselected with its date.
        lotes = caducidadesApplication.getLotes(_vmFormularioInventario.idProducto).Where(d => d.FechaCaducidad >= DateTime.Today).ToList();
        if (lotes.Count > 0)
        {
            cmbLotes.ItemsSource = lotes;
            _vmFormularioInventario.lote = lotes.FirstOrDefault().Lote;
            _vmFormularioInventario.fecha = lotes.FirstOrDefault().FechaCaducidad.Value;

            _vmFormularioInventario.nomUsuario = Settings.Default.NombreUsuario;
        }
    }


    private void txt_KeyDown(object sender, KeyEventArgs e)
    {
        e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);

    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {

        try
        {
            Producto producto = productosApplication.detalleProducto(_vmFormularioInventario.idProducto);

            MovimientosInventario movimientosInventario = new MovimientosInventario();
            movimientosInventario.Cantidad = _vmFormularioInventario.cantidad;
            movimientosInventario.IdProducto = _vmFormularioInventario.idProducto;
            movimientosInventario.FechaMovimiento = DateTime.Now;
            movimientosInventario.Movimiento = this._vmFormularioInventario.movimiento;
            movimientosInventario.NomUsuario = Settings.Default.NombreUsuario;
            // Each step from here is a separate call. If a later one throws, the steps already
            // done are not undone here, and only an error notification is shown.
            inventarioApplication.registrarInventario(movimientosInventario); // 1 es =  entrada , 2 salida , 3 venta , 4 actualizar

            // For entry, exit and sale, the product is read again after the movement is
            // registered, so the save below starts from the stored record. For update, the earlier
            // copy simply takes cantidad as its stock.
            if (this._vmFormularioInventario.movimiento != 4)
                producto = productosApplication.detalleProducto(_vmFormularioInventario.idProducto);
            else
                producto.Existencia = _vmFormularioInventario.cantidad;


            if (this._vmFormularioInventario.caducidades)
            {
                // An existing lot gets the form's date and cantidad, with action + for entry, A
                // for update and - for exit or sale (movement 3 passes -). A lot name not found is
                // created with cantidad as its stock, whatever the movement type.
                var caducidad = caducidadesApplication.GetLote(_vmFormularioInventario.idProducto, _vmFormularioInventario.lote);
                if (caducidad != null)
                {
                    caducidad.FechaCaducidad = _vmFormularioInventario.fecha;
                    caducidad.Existencia = _vmFormularioInventario.cantidad;
                    char accion = _vmFormularioInventario.movimiento == 1 ? '+' : _vmFormularioInventario.movimiento == 4 ? 'A' : '-';
                    caducidadesApplication.actLote(caducidad, accion);
                }
                else
                {
                    Caducidade nuevoLote = new Caducidade() { IdProducto = _vmFormularioInventario.idProducto, Existencia = _vmFormularioInventario.cantidad, Lote = _vmFormularioInventario.lote, FechaCaducidad = _vmFormularioInventario.fecha };
                    caducidadesApplication.nuevoLote(nuevoLote);
                }
            }

            // Price and cost are written on every movement type, from whatever the form holds.
            producto.Precio = _vmFormularioInventario.precio;
            producto.Costo = _vmFormularioInventario.costo;
            productosApplication.actualizaProducto(producto, "");
            // This runs after actualizaProducto, so the lot-based stock is computed after the
            // product record has been saved.
            if (this._vmFormularioInventario.caducidades)
            {
                //actualizar la existencia del producto , en base a las caducidades 
                caducidadesApplication.ActualizaExistenciaConLotes(_vmFormularioInventario.idProducto);
            }
            notificacion = new notificacion("Listo", "Los cambios se guardaron correctamente", "correcto");
            notificacion.Show();
        }
        catch (Exception ex)
        {

            notificacion = new notificacion("Ocurrio un error", ex.Message, "error");
            notificacion.Show();
        }
    }

    private void txt_KeyDown_Numero_Decimal(object sender, KeyEventArgs e)
    {
        e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
    }

    private void cmbLotes_DropDownClosed(object sender, EventArgs e)
    {
        // The expiry date follows the chosen lot; a typed lot that is not in the list keeps the
        // date that the form shows.
        if (!string.IsNullOrEmpty(_vmFormularioInventario.lote))
            _vmFormularioInventario.fecha = lotes.Where(d => d.Lote == _vmFormularioInventario.lote).FirstOrDefault()?.FechaCaducidad ?? _vmFormularioInventario.fecha;
    }
}

public class movimientos
{
    public int valor { get; set; }
    public string movimiento { get; set; }
}
