/*
 * Drives a printable report of products that have no sales, paged ten at a time from a list loaded
 * once. CargarDatos queries ProductosApplication, sets the header data and the first page, and
 * wraps all of that in a try block that logs failures. Actualizar and the page-navigation methods
 * then only re-slice ProductosSinVenta in memory. If loading failed, that list may still be null
 * when they run. Pagina is zero-based, and PaginaMostrar is its one-based display value.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using System;
using System.Linq;
using SistemaVentasWPF.cNegocio.Servicios;
using System.Collections.Generic;

namespace SistemaVentasWPF.ViewModel.ReportesImpresion
{
    /// <summary>
    /// Shares its paging scheme with the expiring-products report. Total and Pagina decide whether
    /// Siguiente and Anterior may move.
    /// </summary>
    public class vmReporteProductosSinVentas : ObservableBase
    {
        private List<Producto> productosSinVenta;
        private List<Producto> productosSinVentaResultado;
        private ProductosApplication productosApplication = new ProductosApplication();
        private RegistroLogs registroLogs = new RegistroLogs();
        private int pagina;
        private int paginaMostrar;
        private int total;
        private DateTime fechaActual;
        private string nombreNegocio;
        public List<Producto> ProductosSinVenta
        {
            get
            {
                return productosSinVenta;
            }
            set
            {
                productosSinVenta = value;
                OnPropertyChanged("ProductosSinVenta");
            }
        }
        public DateTime FechaActual
        {
            get
            {
                return fechaActual;
            }
            set
            {
                fechaActual = value;
                OnPropertyChanged("FechaActual");
            }
        }
        public string NombreNegocio
        {
            get
            {
                return nombreNegocio;
            }
            set
            {
                nombreNegocio = value;
                OnPropertyChanged("NombreNegocio");
            }
        }
        public int Pagina
        {
            get
            {
                return pagina;
            }
            set
            {
                pagina = value;
                OnPropertyChanged("Pagina");
            }
        }
        public int Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
                OnPropertyChanged("Total");
            }
        }
        public List<Producto> ProductosSinVentaResultado
        {
            get
            {
                return productosSinVentaResultado;
            }
            set
            {
                productosSinVentaResultado = value;
                OnPropertyChanged("ProductosSinVentaResultado");
            }
        }
        public int PaginaMostrar
        {
            get
            {
                return paginaMostrar;
            }
            set
            {
                paginaMostrar = value;
                OnPropertyChanged("PaginaMostrar");
            }
        }
        private notificacion notificacion;
        /// <summary>
        /// Loads the list and the first page, with FechaActual in UTC. If the service throws, the
        /// outer message and any inner exception message are joined without a separator and written
        /// to the general log. A notificacion is also constructed.
        /// </summary>
        public void CargarDatos()
        {
            try
            {
                ProductosSinVenta = productosApplication.productosSinVentas();
                Total = ProductosSinVenta.Count();
                PaginaMostrar = Pagina + 1;
                ProductosSinVentaResultado = ProductosSinVenta.Skip(Pagina).Take(10).ToList();
                FechaActual = DateTime.UtcNow;
                NombreNegocio = Settings.Default.NombreNegocio;
            }
            catch (Exception ex)
            {
                string inner = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog((ex.Message+inner));
                notificacion = new notificacion("Error", "Ocurrió un error vuelve a intentar más tarde", "error");
            }
        }
        /// <summary>
        /// Recomputes the visible slice for the current Pagina. Pagina 3 skips 30 items and takes
        /// up to 10.
        /// </summary>
        public void Actualizar()
        {
            PaginaMostrar = Pagina + 1;
            ProductosSinVentaResultado = ProductosSinVenta.Skip(Pagina * 10).Take(10).ToList();
        }
        /// <summary>
        /// With Total 21, Math.Ceiling gives 3 pages, so moving past index 2 is refused. An empty
        /// list yields 0 pages and Pagina stays 0.
        /// </summary>
        public void SiguientePagina()
        {
            if (Math.Ceiling((decimal)Total / 10) > Pagina + 1)
            {
                Pagina++;
                Actualizar();
            }

        }
        /// <summary>
        /// Does nothing on the first page, so Pagina stays non-negative.
        /// </summary>
        public void AnteriorPagina()
        {
            if (Pagina > 0)
            {
                Pagina--;
                Actualizar();
            }
        }
    }
}
