/*
 * Shows the product catalog and handles its list actions. The product list is loaded from
 * ProductosApplication on a background task into vmProductos, which is the view's DataContext.
 * Checking btnFormulario hosts a FormularioProducto in cFormulario, and unchecking it reloads the
 * list, so closing the form refreshes the grid. Editing and deleting require the saved user level
 * "Administrador". The loaded list can be exported to an xlsx file with SpreadsheetLight, or
 * filtered in memory when Enter is pressed in the search box.
 */
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using SistemaVentasWPF.ViewModel.observables;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.cNegocio.Servicios;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Productos.xaml
    /// </summary>
    public partial class Productos : UserControl
    {
        /// <summary>
        /// Set as the DataContext in the constructor; the lists that are shown, exported and
        /// searched all come from its Productos property.
        /// </summary>
        vmProductos vmProductos;

        /// <summary>
        /// Holds the form currently placed in cFormulario; each open replaces it with a new
        /// instance.
        /// </summary>
        FormularioProducto formularioProducto;
        /// <summary>
        /// Reused for every message; each message creates a new notificacion before calling Show.
        /// </summary>
        notificacion notificacion;

        ProductosApplication productosApplication = new ProductosApplication();
        Auxiliares auxiliares = new Auxiliares();
        RegistroLogs registroLogs = new RegistroLogs();

        public Productos()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            vmProductos = new vmProductos();
            this.DataContext = vmProductos;
        }

        /// <summary>
        /// Loads products off the UI thread and publishes them through the view model; async void,
        /// so a failure in mostrarProductos is shown here.
        /// </summary>
        private async void cargarDatos()
        {
            // The task is created cold and started with Start, so mostrarProductos runs on a
            // thread-pool thread while the UI stays responsive.
            Task<List<Producto>> tarea = new Task<List<Producto>>(() =>
            {
                return productosApplication.mostrarProductos();
            });

            tarea.Start();

            vmProductos.MensajeCargando = "Cargando datos...";

            try
            {
                // The await resumes on the UI thread, so assigning Productos raises
                // PropertyChanged where the binding can update the grid.
                vmProductos.Productos = await tarea;
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
            // Runs after both the success path and the catch, so the loading text is cleared
            // either way.
            vmProductos.MensajeCargando = "";
        }

        private async void txtBuscar_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            if (Properties.Settings.Default.NivelUsuario == "Administrador")
            {

                // Checking the toggle first fires btnFormulario_Checked when it was unchecked,
                // which puts a blank form built with 1 into cFormulario. The form built below then
                // replaces it, so this order keeps the edit form on screen.
                btnFormulario.IsChecked = true;
                string id = (string)((Button)sender).CommandParameter;
                Producto producto = productosApplication.detalleProducto(id);
                ProductoObs productoObs = auxiliares.producto_a_productoObs(producto);

                // Editing passes 3 with the product copy, btnMostar_Click passes 2 with the
                // product copy, and a new product passes only 1.
                formularioProducto = new FormularioProducto(3, productoObs);
                cFormulario.Content = formularioProducto;
            }
            else
            {
                notificacion = new notificacion("Error", "No cuentas con los permisos", "error");
                notificacion.Show();
            }
        }

        private void btnFormulario_Checked(object sender, RoutedEventArgs e)
        {

            // Runs only when the toggle changes to checked, so checking it again while it is
            // already checked keeps the current form.
            formularioProducto = new FormularioProducto(1);
            cFormulario.Content = formularioProducto;
        }

        private void btnMostar_Click(object sender, RoutedEventArgs e)
        {
            btnFormulario.IsChecked = true;
            string id = (string)((Button)sender).CommandParameter;
            Producto producto = productosApplication.detalleProducto(id);
            ProductoObs productoObs = auxiliares.producto_a_productoObs(producto);

            formularioProducto = new FormularioProducto(2, productoObs);
            cFormulario.Content = formularioProducto;
        }

        private void btnFormulario_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking the toggle, whether through btnCerrar or the toggle itself, reloads the
            // list so saved changes appear in the grid.
            cargarDatos();
        }

        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            btnFormulario.IsChecked = false;
        }

        private void btnRecetas_Click(object sender, RoutedEventArgs e)
        {
            Recetas recetas = new Recetas();
            recetas.ShowDialog();
        }

        private void btnDescuentos_Click(object sender, RoutedEventArgs e)
        {
            Descuentos descuentos = new Descuentos();
            descuentos.ShowDialog();
        }

        private void btnExportar_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();

                SpreadsheetLight.SLDocument sl = new SpreadsheetLight.SLDocument();

                // Cancelling the folder dialog skips the whole export without a message.
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The file name is fixed, so every export into the same folder targets the
                    // same productos.xlsx path.
                    string archivo = fd.SelectedPath + "\\productos.xlsx";

                    int column = 1;
                    // Header order must match the column numbers used in the row loop below: 15
                    // headers for columns 1 through 15, with the headers in row 1 and the data
                    // starting at row 2.
                    Array Columnas = new string[]{"Código","Nombre","Descripcion",
                    "Marca","Precio","Existencia","Costo","Inventario","Gramaje", "Caducidades",
                    "Inventario Maximo", "Inventario Min", "Venta Individual", "Producto secundario",
                    "Venta Negativa"};

                    foreach (string Columna in Columnas)
                    {
                        sl.SetCellValue(1, column, Columna);
                        column++;
                    }

                    int fila = 2;
                    // Exports the full loaded list, not the search result shown in the grid. If
                    // the load failed and Productos is null, this loop throws and the catch below
                    // reports the error.
                    foreach (Producto producto in vmProductos.Productos)
                    {
                        sl.SetCellValue(fila, 1, producto.IdProducto);
                        sl.SetCellValue(fila, 2, producto.Nombre);
                        sl.SetCellValue(fila, 3, producto.Descripcion);
                        sl.SetCellValue(fila, 4, producto.Marca);
                        sl.SetCellValue(fila, 5, producto.Precio);
                        sl.SetCellValue(fila, 6, producto.Existencia);
                        // A product with no value in these nullable fields exports 0 or false.
                        sl.SetCellValue(fila, 7, producto.Costo.GetValueOrDefault());
                        sl.SetCellValue(fila, 8, producto.Inventario.GetValueOrDefault());
                        sl.SetCellValue(fila, 9, producto.Gramaje.GetValueOrDefault());
                        sl.SetCellValue(fila, 10, producto.Caducidades);
                        sl.SetCellValue(fila, 11, producto.InventarioMax.GetValueOrDefault());
                        sl.SetCellValue(fila, 12, producto.InventarioMin.GetValueOrDefault());
                        sl.SetCellValue(fila, 13, producto.VentaIndividual.GetValueOrDefault());
                        sl.SetCellValue(fila, 14, producto.ProductoSecundario);
                        sl.SetCellValue(fila, 15, producto.VentaNegativa.GetValueOrDefault());
                        fila++;
                    }


                    // Save as
                    sl.SaveAs(archivo);

                    notificacion = new notificacion("Bien", "Se guardó en " + archivo, "correcto");
                    notificacion.Show();
                }
            }
            catch (Exception ex)
            {

                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
                // The inner exception text is appended directly after the outer message, and the
                // result is logged with the current time as a prefix.
                string mensaje = $"{ex.Message}";
                if (ex.InnerException != null)
                {
                    mensaje += $"{ex.InnerException.Message}";
                }
                registroLogs.guardarGeneralesLog($"{DateTime.Now} {mensaje}");
            }

        }

        private void btnEliminar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Properties.Settings.Default.NivelUsuario == "Administrador")
                {
                    // Nothing is deleted unless the user answers Yes.
                    if (MessageBox.Show("¿Está seguro de eliminar el producto?", "Eliminar producto", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        string idProducto = (string)((Button)sender).CommandParameter;

                        productosApplication.EliminarProducto(idProducto);
                        notificacion = new notificacion("Listo", "Se borró correctamente", "correcto");
                        notificacion.Show();
                        // Reloads the list after the deletion so the removed product leaves the
                        // grid; a failed reload is reported inside cargarDatos.
                        cargarDatos();
                    }
                }
                else
                {
                    notificacion = new notificacion("Error", "No cuentas con los permisos", "error");
                    notificacion.Show();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }

        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Loads the list each time the grid raises Loaded, so the products are fetched again
            // whenever the view is shown again.
            cargarDatos();
        }

        private async void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var texto = txtBuscar.Text;
                Task<List<Producto>> tarea = new Task<List<Producto>>(() =>
                {
                    // Name matching ignores case, while the id match is case-sensitive. For
                    // example, "coca" matches a product named "Coca Cola", and "12" matches the id
                    // "A12". Empty text matches every product, because Contains("") is true.
                    return vmProductos.Productos.FindAll(d => d.Nombre.ToLower().Contains(texto.ToLower()) || d.IdProducto.ToString().Contains(texto));
                });

                tarea.Start();

                // SetCurrentValue keeps the Productos binding, so the grid shows the results until
                // cargarDatos publishes a new list.
                dtg.SetCurrentValue(DataGrid.ItemsSourceProperty, await tarea);
            }
        }
    }
}
