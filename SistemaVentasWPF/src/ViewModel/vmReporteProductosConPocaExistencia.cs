/*
 * Builds a low-stock report. CargarDatos selects inventory-tracked products whose stock is at or
 * below a set minimum, stamps the report with the UTC time and the business name, and shows the
 * first page. SiguientePagina and AnteriorPagina move Pagina within range and call Actualizar,
 * which cuts the matching ten-product slice out of the full list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.ViewModel
{
    public class vmReporteProductosConPocaExistencia:ObservableBase
    {
        private List<Producto> productosPocaExistencia, productosResultado;
        /// <summary>
        /// Pagina is zero-based and drives the slicing. PaginaMostrar is the same page counted from
        /// one, for display.
        /// </summary>
        private int pagina, paginaMostrar, total;
        private DateTime fechaActual;
        private string nombreNegocio;


        public List<Producto> ProductosPocaExistencia
        {
            get { return productosPocaExistencia; }
            set { productosPocaExistencia = value; OnPropertyChanged("ProductosPocaExistencia"); }
        }

        public DateTime FechaActual
        {
            get { return fechaActual; }
            set { fechaActual = value; OnPropertyChanged("FechaActual"); }
        }

        public string NombreNegocio
        {
            get { return nombreNegocio; }
            set { nombreNegocio = value; OnPropertyChanged("NombreNegocio"); }
        }

        public int Pagina
        {
            get { return pagina; }
            set { pagina = value; OnPropertyChanged("Pagina"); }
        }

        public int Total
        {
            get { return total; }
            set { total = value; OnPropertyChanged("Total"); }
        }

        public List<Producto> ProductosResultado
        {
            get { return productosResultado; }
            set { productosResultado = value; OnPropertyChanged("ProductosResultado"); }
        }

        public int PaginaMostrar
        {
            get { return paginaMostrar; }
            set { paginaMostrar = value; OnPropertyChanged("PaginaMostrar"); }
        }
        ProductosApplication productosApplication = new();

        public void CargarDatos()
        {
            // Leaves out products with no InventarioMin and products not marked for inventory
            // tracking.
            ProductosPocaExistencia = productosApplication.mostrarProductos().
                Where(d => d.Existencia <= d.InventarioMin && d.InventarioMin is not null && d.Inventario == true).
                ToList();
            Total = ProductosPocaExistencia.Count();
            PaginaMostrar = Pagina + 1;
            // With Pagina at its initial value of 0, this takes the first ten products.
            ProductosResultado = ProductosPocaExistencia.Skip(Pagina).Take(10).ToList();
            FechaActual = DateTime.UtcNow;
            NombreNegocio = Properties.Settings.Default.NombreNegocio;

        }

        public void Actualizar()
        {
            PaginaMostrar = Pagina + 1;
            ProductosResultado = ProductosPocaExistencia.Skip(Pagina * 10).Take(10).ToList();
        }


        public void SiguientePagina()
        {
            // Moves on only while a later page exists. With Total 23 there are 3 pages, so from
            // Pagina 1 it goes to 2 (items 21 to 23), and from Pagina 2 it stays put. With Total 0
            // it never moves.
            if (Math.Ceiling((decimal)Total / 10) > Pagina + 1)
            {
                Pagina = Pagina + 1;
                Actualizar();
            }
        }

        public void AnteriorPagina()
        {
            if (Pagina > 0)
            {
                Pagina = Pagina - 1;
                Actualizar();
            }
        }

    }
}
