/*
 * Drives a printable report of products about to expire, shown ten rows at a time. CargarDatos
 * loads the whole list once, stamps the date and business name, and fills the first page.
 * Actualizar, SiguientePagina and AnteriorPagina only re-slice the in-memory Caducidades list, so
 * CargarDatos must run before them. Pagina is zero-based, and PaginaMostrar is the one-based
 * number the view displays.
 */
using System;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using System.Linq;
using SistemaVentasWPF.cNegocio.Servicios;
using System.Collections.Generic;

namespace SistemaVentasWPF.ViewModel.ReportesImpresion
{
    public class vmReportePorCaducar : ObservableBase
    {
        private List<Caducidade> caducidades;
        private List<Caducidade> caducidadesResultado;
        private ProductosApplication productosApplication = new ProductosApplication();
        private CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        private int pagina;
        private int paginaMostrar;
        private int total;
        private DateTime fechaActual;
        private string nombreNegocio;
        public List<Caducidade> Caducidades
        {
            get
            {
                return caducidades;
            }
            set
            {
                caducidades = value;
                OnPropertyChanged("Caducidades");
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
        public List<Caducidade> CaducidadesResultado
        {
            get
            {
                return caducidadesResultado;
            }
            set
            {
                caducidadesResultado = value;
                OnPropertyChanged("CaducidadesResultado");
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
        /// <summary>
        /// Total counts the full list and drives the page limit in SiguientePagina. FechaActual is
        /// UTC time, not local.
        /// </summary>
        public void CargarDatos()
        {
            Caducidades = caducidadesApplication.productosPorCaducar();
            Total = Caducidades.Count();
            PaginaMostrar = Pagina + 1;
            CaducidadesResultado = Caducidades.Skip(Pagina).Take(10).ToList();
            FechaActual = DateTime.UtcNow;
            NombreNegocio = Settings.Default.NombreNegocio;
        }
        /// <summary>
        /// Slices page Pagina out of the loaded list. Pagina 2 skips 20 items and takes up to 10
        /// more.
        /// </summary>
        public void Actualizar()
        {
            PaginaMostrar = Pagina + 1;
            CaducidadesResultado = Caducidades.Skip(Pagina * 10).Take(10).ToList();
        }
        /// <summary>
        /// Moves forward only while another page exists. With Total 25, Math.Ceiling gives 3 pages.
        /// From Pagina 1 the check 3 &gt; 2 passes and page index 2 shows items 20–24. From Pagina
        /// 2 the check 3 &gt; 3 fails. With Total 0 it never moves.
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
        /// Stops at the first page, so Pagina never goes below 0.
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
