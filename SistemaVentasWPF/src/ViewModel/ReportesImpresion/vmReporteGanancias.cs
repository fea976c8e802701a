/*
 * Prepares a paged profit report for a date range. CargarDatos fetches every sale detail row with
 * cost and profit for the range. It keeps the full list, counts it, totals the profit of every row
 * and cuts out one ten-row page. SiguientePagina and AnteriorPagina move a zero-based page index
 * within bounds. They then call Actualizar, which recomputes only the visible slice and the
 * one-based page number, so the full list is fetched once per CargarDatos.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.ViewModel.ReportesImpresion
{
    public class vmReporteGanancias:ObservableBase
    {
        private int pagina;
        private int paginaMostrar;
        private int total;
        private DateTime fechaActual;
        private DateTime fechaDesde;
        private DateTime fechaHasta;
        private string nombreNegocio;
        private double ganancias;

        TicketsApplication ticketsApplication = new TicketsApplication();
        
        /// <summary>
        /// datos holds the full query result, and datosPaginado holds only the ten rows currently
        /// shown.
        /// </summary>
        List<Domain.SistemaVentas.EF.Procedimientos.consDetalleVentaConCostoGanancia> datos = new List<consDetalleVentaConCostoGanancia>();
        List<Domain.SistemaVentas.EF.Procedimientos.consDetalleVentaConCostoGanancia> datosPaginado = new List<consDetalleVentaConCostoGanancia>();
        public vmReporteGanancias(DateTime desde, DateTime hasta)
        {
            FechaDesde = desde;
            FechaHasta = hasta;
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
        /// <summary>
        /// Pagina is zero-based and drives the slicing, while PaginaMostrar is Pagina plus one for
        /// display.
        /// </summary>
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
        public int PaginaMostrar
        {
            get { return paginaMostrar;}
            set { paginaMostrar = value; OnPropertyChanged("PaginaMostrar"); }
        }

        public DateTime FechaDesde
        {
            get { return fechaDesde; }
            set { fechaDesde = value; OnPropertyChanged("FechaDesde"); }
        }
        public DateTime FechaHasta
        {
            get { return fechaHasta; }
            set { fechaHasta = value; }
        }
        public List<Domain.SistemaVentas.EF.Procedimientos.consDetalleVentaConCostoGanancia> Datos
        {
            get { return datos; }
            set { datos = value; OnPropertyChanged("Datos"); }
        }

        public List<Domain.SistemaVentas.EF.Procedimientos.consDetalleVentaConCostoGanancia> DatosPaginado
        {
            get { return datosPaginado; }
            set { datosPaginado = value; OnPropertyChanged("DatosPaginado"); }
        }
        public double Ganancias
        {
            get { return ganancias; }
            set { ganancias = value; OnPropertyChanged("Ganancias"); }
        }
        public void CargarDatos()
        {
            // Pagina is not reset here, so reloading keeps the current page index even if the new
            // result has fewer rows.
            Datos=ticketsApplication.detalleDeVentasConCostoGanancia(FechaDesde, FechaHasta);
            Total=Datos.Count();
            PaginaMostrar=Pagina+1;
            // Pages hold ten rows: Pagina 2 skips 20 rows and takes rows 21 to 30, or fewer on the
            // last page.
            DatosPaginado = Datos.Skip(Pagina*10).Take(10).ToList();
            FechaActual=DateTime.UtcNow;
            NombreNegocio = Settings.Default.NombreNegocio;
            // The profit total covers every row in Datos, not only the visible page.
            Ganancias = Math.Round(Datos.Sum(d => d.Ganancia), 2);
        }
        public void Actualizar()
        {
            PaginaMostrar = Pagina+1;
            DatosPaginado = Datos.Skip(Pagina*10).Take(10).ToList();
        }
        public void SiguientePagina()
        {
            // Converting to decimal avoids integer division: Total 25 gives Ceiling(2.5) = 3
            // pages, so the index can rise to 2 and then stops. With Total 0 the test fails and
            // nothing moves.
            if(Math.Ceiling(Convert.ToDecimal(Total)/10)>(Pagina+1))
            {
                Pagina = Pagina + 1;
                Actualizar();
            }
        }
        public void AnteriorPagina()
        {
            // Stops at the first page, since the index never goes below zero.
            if (Pagina > 0)
            {
                Pagina = Pagina - 1;
                Actualizar();
            }
        }
    }
}
