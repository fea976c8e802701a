/*
 * Builds a printable income statement for a date range. The constructor stores the range, and
 * CargarDatos fills the totals. It takes sales and cost from the ticket detail query and expenses
 * from the payments query. It then subtracts cost and expenses from sales and stamps the business
 * name and the UTC print time. The percentage properties are computed from those totals each time
 * they are read, so CargarDatos must run before they mean anything.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.ViewModel.ReportesImpresion
{
    public class vmReporteEstadoResultado:ObservableBase
    {
        private DateTime fechaActual;
        private DateTime fechaDesde;
        private DateTime fechaHasta;
        private string nombreNegocio;
        private double _estadoResultados;
        private double costo;
        private double venta;
        private double gasto;

        /// <summary>
        /// Both query objects are created with each view model and reused on every CargarDatos
        /// call.
        /// </summary>
        TicketsApplication ticketsApplication = new TicketsApplication();
        PagosApplication pagosApplication = new PagosApplication();
        public vmReporteEstadoResultado(DateTime desde,DateTime hasta)
        {
            FechaDesde = desde;
            FechaHasta = hasta;
        }
        public DateTime FechaActual
        {
            get { return fechaActual; }
            set { fechaActual = value;OnPropertyChanged("FechaActual"); }
        }
        public string NombreNegocio
        {
            get { return nombreNegocio; }
            set { nombreNegocio = value; OnPropertyChanged("NombreNegocio"); }
        }
        public DateTime FechaDesde
        {
            get { return fechaDesde; }
            set { fechaDesde = value; OnPropertyChanged("FechaDesde"); }
        }
        public DateTime FechaHasta
        {
            get { return  fechaHasta; }
            set { fechaHasta = value;}
        }
        public double Costo
        {
            get { return costo; }
            set { costo = value; OnPropertyChanged("Costo"); }
        }
        public double Venta
        {
            get { return venta; }
            set { venta = value; OnPropertyChanged("Venta"); }
        }
        public double Gasto
        {
            get { return gasto; }
            set { gasto = value; OnPropertyChanged("Gasto"); }
        }
        /// <summary>
        /// Share of sales taken by cost, rounded to two decimals: Costo 600 over Venta 1000 gives
        /// 60.
        /// </summary>
        public double PorcentajeCosto
        {
            get {return Math.Round((Costo*100/Venta),2); }
        }
        public double PorcentajeVenta
        {
            // Sales is the base of every percentage, so it is fixed at 100.
            get { return 100; }
        }
        public double PorcentajeGasto
        {
            get { return Math.Round((Gasto * 100 / Venta), 2); }
        }
        /// <summary>
        /// Profit as a share of sales: EstadoResultados 250 over Venta 1000 gives 25.
        /// </summary>
        public double PorcentajeUtilidad
        {
            get { return Math.Round((EstadoResultados * 100 / Venta), 2); }
        }
        public double EstadoResultados
        {
            get { return _estadoResultados; }
            set { _estadoResultados = value; OnPropertyChanged("EstadoResultados"); }
        }
        public void CargarDatos()
        {
            List<consDetalleVentaConCostoGanancia> resultado = ticketsApplication.detalleDeVentasConCostoGanancia(FechaDesde, FechaHasta);
            Costo = Math.Round(resultado.Sum(d => d.CostoTotal),2);
            Venta = Math.Round(resultado.Sum(d => d.Venta),2);
            // Payments whose ConceptodeGasto is exactly "Importes" are left out of expenses; every
            // other payment in the range counts.
            Gasto = Math.Round(pagosApplication.consultarPorFechas(FechaDesde, FechaHasta).Where(d=>d.ConceptodeGasto!="Importes").Sum(d=>d.TotalPago),2);
            // Uses the already rounded parts, so Venta 1000, Costo 600 and Gasto 150 give 250.
            EstadoResultados =Math.Round( (Venta - Costo - Gasto),2);
            // UTC rather than local time is recorded as the report time.
            FechaActual= DateTime.UtcNow;
            NombreNegocio=Settings.Default.NombreNegocio;
        }
    }
}
