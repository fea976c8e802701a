/*
 * Edits a product inside a user control bound to a vmFormularioProducto, which holds the product,
 * an action code and an editable flag. The constructor that takes only the action starts a blank
 * product with fixed stock limits and every switch off. The other constructor binds the product
 * passed in. Saving converts the product through Auxiliares, then creates it when the action is 1
 * or updates it when it is 3. It then shows a notification and replaces the product with an empty
 * one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.ViewModel.observables;

using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.cNegocio.SistemaVentas;


namespace SistemaVentasWPF.View.Modal
{
    public partial class FormularioProducto : UserControl
    {
        /// <summary>
        /// Both constructors use this view model and set it as DataContext, so the bindings and
        /// btnGuardar_Click read the same product.
        /// </summary>
        private vmFormularioProducto VmFormulario = new vmFormularioProducto();
        private Auxiliares auxiliares = new Auxiliares();
        private ProductosApplication productosApplication = new ProductosApplication();
        

        public FormularioProducto(int TipoOperacion)
        {
            InitializeComponent();
            VmFormulario.Accion = TipoOperacion;
            // Action 2 is the only code that turns editing off. With it, btnGuardar_Click never
            // saves and shows the fill-in notice instead.
            VmFormulario.Editar = TipoOperacion == 2 ? false : true;
            VmFormulario.Producto = new ProductoObs();
            // New products start with a maximum stock of 10 and a minimum of 5.
            VmFormulario.Producto.InventarioMax = 10;
            VmFormulario.Producto.InventarioMin = 5;
            VmFormulario.Producto.VentaIndividual = false;
            VmFormulario.Producto.Inventario = false;
            VmFormulario.Producto.Gramaje = false;
            VmFormulario.Producto.Caducidades = false;
            VmFormulario.Producto.VentaNegativa = false;

            this.DataContext = VmFormulario;
            
        }

        public FormularioProducto(int TipoOperacion, ProductoObs producto)
        {
            InitializeComponent();

            VmFormulario.Accion = TipoOperacion;
            VmFormulario.Editar = TipoOperacion == 2 ? false : true;
            VmFormulario.Producto = producto;

            this.DataContext = VmFormulario;
            
        }

        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled takes the helper's result, so a true return keeps that key from reaching the
            // text box.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }

        private void txt_KeyDown_Numero_Decimal(object sender, KeyEventArgs e)
        {
            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }

        private void txtCodigo_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private notificacion nt;

        //GUARDAR
        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            bool editar = VmFormulario.Editar;

            try
            {
                // A non-empty MensajeError on the product blocks saving, the same as a read-only
                // form.
                if (editar && string.IsNullOrEmpty(VmFormulario.Producto.MensajeError))
                {
                    if (VmFormulario.Accion == 1)
                    {
                        productosApplication.nuevoProducto(auxiliares.productoObs_a_producto(VmFormulario.Producto));
                    }
                    else if (VmFormulario.Accion == 3)
                    {
                        // Updates pass IdProductoTemp from the view model alongside the converted
                        // product.
                        productosApplication.actualizaProducto(auxiliares.productoObs_a_producto(VmFormulario.Producto), VmFormulario.IdProductoTemp );
                    }

                    // This runs after either branch, with the same wording for creation and
                    // update.
                    nt = new notificacion("Guardado", "Producto " + VmFormulario.Producto.Nombre + " se actualizó correctamente", "correcto");
                    nt.Show();

                    Limpiar();
                }
                else
                {
                    nt = new notificacion("Aviso", "Llena los campos necesario", "info");
                    nt.Show();
                }

                
            }
            catch (System.Exception ex)
            {
                // Errors from conversion or storage show their message and leave the form
                // untouched, so the user can retry.
                nt = new notificacion("Error", ex.Message, "error");
                nt.Show();
            }
        }

        private void Limpiar()
        {
            // The fresh product does not get the stock limits or switches that the first
            // constructor sets.
            VmFormulario.Producto = new ProductoObs();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
