/*
 * Provides a modal product picker. It loads all products once from MostrarProductosRecetas into a
 * full list and shows a filtered copy through vmBusquedaProducto, which is the DataContext. Each
 * keystroke rebuilds the filtered copy from the full list and assigns it to data, so the grid
 * refreshes. Enter on a single selected row or a double-click stores that row in
 * productoSeleccionado and sets DialogResult true, while Escape sets it false.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para BusquedaDeProductos.xaml
    /// </summary>
    public partial class BusquedaDeProductos : Window
    {
        vmBusquedaProducto busquedaProducto;
        List<ConsProductosFiltro> productos = new List<ConsProductosFiltro>();
        /// <summary>
        /// Starts as an empty object rather than null, so after a cancel the opener reads a blank
        /// product.
        /// </summary>
        public ConsProductosFiltro productoSeleccionado = new ConsProductosFiltro();
        ProductosApplication productosApplication = new ProductosApplication();

        public BusquedaDeProductos()
        {
            InitializeComponent();
            cargarDatos();
            txtBuscar.Focus();
        }

        private void cargarDatos()
        {
            busquedaProducto = new vmBusquedaProducto();
            productos = productosApplication.MostrarProductosRecetas();
            busquedaProducto.data = productos;
            DataContext = busquedaProducto;
        }

        private void txtBuscar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string texto = txtBuscar.Text;
            List<ConsProductosFiltro> productosFiltrados = new List<ConsProductosFiltro>();

            // '%' separates search terms. For example, "coca%lata" keeps products whose name or id
            // contains "coca" and then only those whose name also contains "lata".
            if (texto.Contains('%'))
            {
                string[] lista = texto.Split('%');
                // Filtrar productos cuyo nombre o código contengan el primer valor
                productosFiltrados = productos.Where(d => d.Nombre.ToLower().Contains(lista[0].ToLower()) || d.IdProducto.ToString().Contains(lista[0])).ToList();

                // Filtrar productos cuyo nombre contenga cada uno de los términos restantes
                foreach (var item in lista)
                {
                    // Empty pieces, as in a trailing "coca%", are skipped. Pieces equal to the
                    // first term are skipped too, using a case-sensitive comparison.
                    if (!string.IsNullOrEmpty(item) && !item.Equals(lista[0]))
                    {
                        productosFiltrados = productosFiltrados.Where(d => d.Nombre.ToLower().Contains(item.ToLower())).ToList();
                    }
                }
            }
            else
            {
                // Matches the name ignoring case, or the id's digits. An empty search keeps every
                // product because Contains("") is true.
                productosFiltrados = productos.Where(d => d.Nombre.ToLower().Contains(texto.ToLower()) || d.IdProducto.ToString().Contains(texto)).ToList();
            }

            // The full list is never changed, so deleting characters widens the results again.
            busquedaProducto.data = productosFiltrados;
        }

        private void dtg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter is ignored unless exactly one row is selected.
            if (dtg.SelectedItems.Count == 1)
            {
                if (e.Key == Key.Enter)
                {
                    productoSeleccionado = (ConsProductosFiltro)dtg.SelectedItem;
                    DialogResult = true;
                }
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Preselects the first row so that Enter can choose it right away.
            dtg.SelectedIndex = 0;
        }

        private void dtg_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (dtg.SelectedItems.Count == 1)
            {
                productoSeleccionado = (ConsProductosFiltro)dtg.SelectedItem;
                DialogResult = true;
            }
        }
    }

    /// <summary>
    /// Only assigning a new list raises the change notice. Adding to or removing from the current
    /// List does not refresh the grid.
    /// </summary>
    public class vmBusquedaProducto : ViewModel.ObservableBase
    {
        private List<ConsProductosFiltro> _data;
        public List<ConsProductosFiltro> data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged("data"); }
        }
    }
}
