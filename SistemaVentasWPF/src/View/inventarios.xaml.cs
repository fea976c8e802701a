/*
 * Lists the products tracked in inventory, lets the user filter them by name or code, and opens an
 * entry, withdrawal or edit form or a movement history in an embedded panel. It can also export
 * the list to an Excel workbook. Products come from productosApplication.mostrarProductos into
 * vmProductos.Productos, which is narrowed to inventory items and copied into ProductosBusqueda
 * for the grid. The btnFormulario toggle drives the side panel: row handlers check it and fill
 * cFormulario, and unchecking it reloads the list so changes made in the form appear. Edit and
 * withdrawal require the Administrador user level; entry and history do not.
 */
using Microsoft.Win32;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.ViewModel;
using SpreadsheetLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Color = System.Drawing.Color;
using Colores = System.Windows.Media.Color;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Inventarios.xaml
    /// </summary>
    public partial class Inventarios : UserControl
    {
        #region instanciacion

        ProductosApplication productosApplication = new ProductosApplication();

        CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        /// <summary>
        /// Bound as DataContext; Productos holds the full inventory list used by search, the row
        /// handlers and export, while ProductosBusqueda holds what the grid currently shows.
        /// </summary>
        vmProductos vmProductos;

        Auxiliares auxiliares = new Auxiliares();
        RegistroLogs registroLogs = new RegistroLogs();

        /// <summary>
        /// Holds the most recent notification window; each message creates a new one.
        /// </summary>
        Modal.notificacion notificacion;

        #endregion

        #region contructor

        /// <summary>
        /// The view model is created before any handler runs; UserControl_Loaded then fills it.
        /// </summary>
        public Inventarios()
        {
            InitializeComponent();
            vmProductos = new vmProductos();
            DataContext = vmProductos;
        }

        #endregion

        #region metodos

        /// <summary>
        /// Runs mostrarProductos on a background task and shows a loading message until it
        /// finishes. After the await it continues on the calling context.
        /// </summary>
        async void cargarDatos()
        {


            Task<List<Producto>> taskProductos = new Task<List<Producto>>(productosApplication.mostrarProductos);
            taskProductos.Start();
            vmProductos.MensajeCargando = "Cargando datos...";
            vmProductos.Productos = await taskProductos;
            vmProductos.MensajeCargando = "";
            // Keeps only products whose Inventario flag is true, so products outside inventory
            // never reach the grid, search or export.
            vmProductos.Productos = vmProductos.Productos.Where(d => d.Inventario.Value).ToList();

            // Resetting ProductosBusqueda to the full list discards any earlier Enter-key search
            // after every reload.
            vmProductos.ProductosBusqueda = vmProductos.Productos;

        }

        #endregion

        #region eventos

        /// <summary>
        /// Reloads the list and then unchecks the toggle; if it was checked,
        /// btnFormulario_Unchecked runs and calls cargarDatos as well.
        /// </summary>
        private async void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            Task taskCargarDatos = new Task(cargarDatos);
            taskCargarDatos.Start();
            await taskCargarDatos;
            btnFormulario.IsChecked = false;
        }

        /// <summary>
        /// Filters on every keystroke: a product matches if its lowercased name contains the
        /// lowercased text or its code contains the text as typed. For example, "ab" matches
        /// "Tabla".
        /// </summary>
        private void txtBuscar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string input = txtBuscar.Text;
            // SetCurrentValue keeps the ProductosBusqueda binding, so later changes to
            // ProductosBusqueda still reach the grid.
            dtg.SetCurrentValue(DataGrid.ItemsSourceProperty, new ObservableCollection<Producto>(vmProductos.Productos.FindAll(d => d.Nombre.ToLower().Contains(input.ToLower()) || d.IdProducto.ToString().Contains(input))));
        }

        /// <summary>
        /// Only Administrador users may open the edit form; others get an error notification and
        /// the panel stays as it was.
        /// </summary>
        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            if (Settings.Default.NivelUsuario == "Administrador")
            {
                btnFormulario.IsChecked = true;
                string id = (string)((Button)sender).CommandParameter;

                // The cached row is consulted only to learn whether the product uses expiry lots.
                Producto producto2 = vmProductos.Productos.Where(d => d.IdProducto == id).FirstOrDefault();

                if (producto2.Caducidades)
                {
                    // For lot-tracked products, stock is recalculated from the lots before the
                    // details are re-read, so the form receives the updated Existencia.
                    caducidadesApplication.ActualizaExistenciaConLotes(id);
                }

                // Re-read from the data layer rather than the grid row, so the form starts from
                // current values.
                producto2 = productosApplication.detalleProducto(id);
                vmFormularioInventario d = new vmFormularioInventario();
                d.idProducto = id;
                d.nomProducto = producto2.Nombre;
                d.caducidades = producto2.Caducidades;
                d.existencia = producto2.Existencia;
                // Costo and Gramaje are read through .Value and the money fields are converted to
                // double for the form model.
                d.costo = (double)producto2.Costo.Value;
                d.precio = (double)producto2.Precio;
                d.Gramaje = producto2.Gramaje.Value;


                // The second argument selects the movement kind: this handler passes 4, entry
                // passes 1 and withdrawal passes 2.
                cFormulario.Content = new FormularioMovimientoInventario(d, 4);

            }
            else
            {
                notificacion = new Modal.notificacion("Error", "No cuentas con los permisos", "error");
                notificacion.Show();
            }
        }

        private void btnFormulario_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the movement history for the row's product code; no user level is checked.
        /// </summary>
        private void btnMostar_Click(object sender, RoutedEventArgs e)
        {
            btnFormulario.IsChecked = true;

            var id = (string)((Button)sender).CommandParameter;

            cFormulario.Content = new DetalleMovimientosInventario(id);
        }

        /// <summary>
        /// Closing the panel reloads the list so stock changed in the form is shown.
        /// </summary>
        private void btnFormulario_Unchecked(object sender, RoutedEventArgs e)
        {
            cargarDatos();
        }

        private void gcFormulario_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Same preparation as editing but without a permission check, opening the form in mode 1.
        /// </summary>
        private void btnIngresar_Click(object sender, RoutedEventArgs e)
        {
            btnFormulario.IsChecked = true;
            string id = (string)((Button)sender).CommandParameter;

            Producto producto2 = vmProductos.Productos.Where(d => d.IdProducto == id).FirstOrDefault();
            if (producto2.Caducidades)
            {
                caducidadesApplication.ActualizaExistenciaConLotes(id);
            }

            producto2 = productosApplication.detalleProducto(id);

            vmFormularioInventario d = new vmFormularioInventario();
            d.idProducto = id;
            d.nomProducto = producto2.Nombre;
            d.caducidades = producto2.Caducidades;
            d.existencia = producto2.Existencia;
            d.costo = (double)producto2.Costo.Value;
            d.precio = (double)producto2.Precio;
            d.Gramaje = producto2.Gramaje.Value;

            cFormulario.Content = new FormularioMovimientoInventario(d, 1);
        }

        /// <summary>
        /// Restricted to Administrador like editing; opens the form in mode 2.
        /// </summary>
        private void btnRetirar_Click(object sender, RoutedEventArgs e)
        {
            if (Settings.Default.NivelUsuario == "Administrador")
            {
                btnFormulario.IsChecked = true;
                string id = (string)((Button)sender).CommandParameter;

                Producto producto2 = vmProductos.Productos.Where(d => d.IdProducto == id).FirstOrDefault();
                if (producto2.Caducidades)
                {
                    caducidadesApplication.ActualizaExistenciaConLotes(id);
                }

                producto2 = productosApplication.detalleProducto(id);
                vmFormularioInventario d = new vmFormularioInventario();
                d.idProducto = id;
                d.nomProducto = producto2.Nombre;
                d.caducidades = producto2.Caducidades;
                d.existencia = producto2.Existencia;
                d.costo = (double)producto2.Costo.Value;
                d.precio = (double)producto2.Precio;
                d.Gramaje = producto2.Gramaje.Value;


                cFormulario.Content = new FormularioMovimientoInventario(d, 2);
            }
            else
            {
                notificacion = new Modal.notificacion("Error", "No cuentas con los permisos", "error");
                notificacion.Show();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            cargarDatos();
        }

        /// <summary>
        /// On Enter, sets ProductosBusqueda using the same matching rules as the typed filter,
        /// which replaces the grid contents through the binding.
        /// </summary>
        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                string input = txtBuscar.Text;
                vmProductos.ProductosBusqueda = vmProductos.Productos.FindAll(d => d.Nombre.ToLower().Contains(input.ToLower()) || d.IdProducto.ToString().Contains(input));

            }
        }

        /// <summary>
        /// Asks for a folder and writes inventario.xlsx there. Row 1 holds the headers and each
        /// product follows from row 2.
        /// </summary>
        private void btnExportar_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();


                SLDocument sl = new SLDocument();

                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string ruta = folderBrowserDialog.SelectedPath + @"\inventario.xlsx";

                    // Column indexes start at 1, so Anchos[columnas_ - 1] pairs each header with
                    // its width; for example, column 2 "Nombre" gets width 50.
                    int columnas_ = 1;
                    string[] Encabezado = new string[] { "Código", "Nombre", "Precio", "Costo", "Existencia", "Conteo", "Comentarios" };
                    double[] Anchos = new double[] { 15, 50, 10, 10, 10, 10, 15, 90 };
                    for (int i = 0; i < Encabezado.Length; i++)
                    {
                        sl.SetCellValue(1, columnas_, Encabezado[i]);
                        sl.SetColumnWidth(columnas_, Anchos[columnas_ - 1]);
                        columnas_++;
                    }
                    int filas = 2;
                    // Exports the whole loaded inventory list, not the current search result.
                    foreach (var producto in vmProductos.Productos)
                    {
                        sl.SetCellValue(filas, 1, producto.IdProducto);
                        sl.SetCellValue(filas, 2, producto.Nombre);
                        sl.SetCellValue(filas, 3, producto.Precio);
                        sl.SetCellValue(filas, 4, producto.Costo.Value);
                        sl.SetCellValue(filas, 5, producto.Existencia);
                        // The Conteo and Comentarios columns receive only spaces.
                        sl.SetCellValue(filas, 6, "        ");
                        sl.SetCellValue(filas, 7, "                            ");

                        filas++;
                    }

                    sl.SaveAs(ruta);
                    notificacion = new Modal.notificacion("Bien", "Se guardó en " + ruta, "correcto");
                    notificacion.Show();
                }

            }
            catch (Exception x)

            {

                // Any failure is shown to the user and also logged with the current time; the
                // inner exception message, if present, is appended directly after the outer one.
                notificacion = new Modal.notificacion("Error", x.Message, "error");
                notificacion.Show();
                string error = x.Message;
                if (x.InnerException != null)
                {
                    error += x.InnerException.Message;
                }
                registroLogs.guardarGeneralesLog($"{DateTime.Now} {error}");
            }
        }
        #endregion
    }
}
