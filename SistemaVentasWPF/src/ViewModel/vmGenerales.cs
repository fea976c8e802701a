/*
 * Gathers dashboard figures from four application services into bindable properties, and each
 * setter raises its own change notice. consTopVendidos reads FechaDesde and FechaHasta, so the
 * range must be set before it runs. VentasPorAnio ignores that range and works from today's date.
 * Both methods build new objects and assign them through the properties, so the view receives
 * whole replacements rather than edits.
 */
using LiveCharts;
using LiveCharts.Wpf;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace SistemaVentasWPF.ViewModel
{
    /// <summary>
    /// The dashboard: best sellers in the chosen range (the pie), the sales of today, of the week,
    /// of each month of the year and of this month, and the products with low stock, close to expiry or no sales.
    /// The rows carry the names that Generales.xaml binds.
    /// </summary>
    public class vmGenerales : ObservableBase
    {
        private TicketsApplication ticketsApplication = new TicketsApplication();
        private VentasApplication ventasApplication = new VentasApplication();
        private ProductosApplication productosApplication = new ProductosApplication();
        private CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        /// <summary>
        /// The default range starts on the first day of the current month: on the 15th, AddDays(1 -
        /// 15) goes back 14 days to the 1st.
        /// </summary>
        private DateTime _fechaDesde = DateTime.Today.AddDays(1 - DateTime.Today.Day);
        /// <summary>
        /// The end is the start of tomorrow, so sales made at any time today fall before it.
        /// </summary>
        private DateTime _fechaHasta = DateTime.Today.AddDays(1);
        private SeriesCollection _topVendidos = new SeriesCollection();
        private double _totalPorFecha, _totalSemanal, _ventasMenudeoPorMes;
        private IEnumerable _listaVentasPorAnio, _listaProductosConPocaExistencia, _listaProductosPorCaducar, _listaProductosSinVentas;

        public DateTime FechaDesde
        {
            get { return _fechaDesde; }
            set { _fechaDesde = value; OnPropertyChanged("FechaDesde"); }
        }
        public DateTime FechaHasta
        {
            get { return _fechaHasta; }
            set { _fechaHasta = value; OnPropertyChanged("FechaHasta"); }
        }
        public SeriesCollection TopVendidos
        {
            get { return _topVendidos; }
            set { _topVendidos = value; OnPropertyChanged("TopVendidos"); }
        }
        public double TotalPorFecha
        {
            get { return _totalPorFecha; }
            set { _totalPorFecha = value; OnPropertyChanged("TotalPorFecha"); }
        }
        public double TotalSemanal
        {
            get { return _totalSemanal; }
            set { _totalSemanal = value; OnPropertyChanged("TotalSemanal"); }
        }
        public double VentasMenudeoPorMes
        {
            get { return _ventasMenudeoPorMes; }
            set { _ventasMenudeoPorMes = value; OnPropertyChanged("VentasMenudeoPorMes"); }
        }
        public IEnumerable ListaVentasPorAnio
        {
            get { return _listaVentasPorAnio; }
            set { _listaVentasPorAnio = value; OnPropertyChanged("ListaVentasPorAnio"); }
        }
        public IEnumerable ListaProductosConPocaExistencia
        {
            get { return _listaProductosConPocaExistencia; }
            set { _listaProductosConPocaExistencia = value; OnPropertyChanged("ListaProductosConPocaExistencia"); }
        }
        public IEnumerable ListaProductosPorCaducar
        {
            get { return _listaProductosPorCaducar; }
            set { _listaProductosPorCaducar = value; OnPropertyChanged("ListaProductosPorCaducar"); }
        }
        public IEnumerable ListaProductosSinVentas
        {
            get { return _listaProductosSinVentas; }
            set { _listaProductosSinVentas = value; OnPropertyChanged("ListaProductosSinVentas"); }
        }

        /// <summary>
        /// The ten best sellers of the range, one slice each.
        /// </summary>
        public void consTopVendidos()
        {
            var series = new SeriesCollection();
            // Asks for the top 10 in descending order; an empty range gives an empty collection
            // and so an empty chart.
            foreach (var detalle in ticketsApplication.topdetalleDeVentas(FechaDesde, FechaHasta, 10, RepoTickets.ordenamiento.desc))
            {
                // Each product becomes its own PieSeries holding a single value, so the slice size
                // is its sold quantity.
                series.Add(new PieSeries { Title = detalle.Nombre, Values = new ChartValues<decimal> { detalle.Cantidad } });
            }
            // A fresh collection is assigned rather than the old one cleared, so the property's
            // change notice fires and the chart rebinds.
            TopVendidos = series;
        }

        /// <summary>
        /// The totals of each month of this year, of this month, of today and of the last seven
        /// days, and the three product lists.
        /// </summary>
        public void VentasPorAnio()
        {
            var meses = ventasApplication.VentasPorAnio();
            // Month names come from the current culture, so a row for month 3 reads as that
            // culture's name for March followed by the year.
            ListaVentasPorAnio = meses.Select(d => new { descripcion = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(d.Mes) + " " + d.Anio, cantidad = d.Total }).ToList();
            // The year is not compared, so this adds every returned row whose month number equals
            // the current month.
            VentasMenudeoPorMes = meses.Where(d => d.Mes == DateTime.Today.Month).Sum(d => d.Total);

            // The window covers seven days, from midnight six days back to one second before
            // tomorrow, which is 23:59:59 today.
            var semana = ventasApplication.consultarVentasPorFechas(DateTime.Today.AddDays(-6), DateTime.Today.AddDays(1).AddSeconds(-1));
            // A sale with no TotalVenta counts as zero, so it adds nothing to the sum.
            TotalSemanal = semana.Sum(d => d.TotalVenta ?? 0);
            // Today's total is filtered from the same seven-day result, keeping only rows dated
            // from today's midnight on, instead of running a second query.
            TotalPorFecha = semana.Where(d => d.Fecha >= DateTime.Today).Sum(d => d.TotalVenta ?? 0);

            // Only products that keep inventory and whose stock is at or below the minimum are
            // listed; with a minimum of 5, stock 5 is listed and stock 6 is not.
            ListaProductosConPocaExistencia = productosApplication.mostrarProductos()
                .Where(d => d.Existencia <= d.InventarioMin && d.Inventario == true)
                .Select(d => new { Productos = new { descripcion = d.Nombre }, existencia = d.Existencia }).ToList();
            // The nested Productos object makes each row expose the name as Productos.descripcion
            // rather than as a top-level field.
            ListaProductosPorCaducar = caducidadesApplication.productosPorCaducar()
                .Select(d => new { Productos = new { descripcion = d.Nombre }, fecha_caducidad = d.FechaCaducidad, existencia = d.Existencia }).ToList();
            ListaProductosSinVentas = productosApplication.productosSinVentas()
                .Select(d => new { descripcion = d.Nombre, existencia = d.Existencia }).ToList();
        }
    }
}
