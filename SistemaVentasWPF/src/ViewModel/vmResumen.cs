/*
 * Holds the daily sales summary screen. The constructor sets a chart series and a default window
 * for today. Each date setter shifts the value it receives, so the window runs from 06:00 to
 * 05:59:59 the next morning. consVentas runs the sales, payments, open-register and ticket queries
 * over that window and fills the totals the view binds to. Imprimir sends those same totals to the
 * print service, so consVentas must run first for the printout to reflect the window.
 */
using FluentValidation;
using FluentValidation.Results;
using LiveCharts;
using LiveCharts.Wpf;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Properties;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.ViewModel
{
    public class vmResumen:ObservableBase
    {
        private DateTime _fechaReporte;
        private DateTime _fechaDesde;
        private DateTime _fechaHasta;
        private int _transacciones;
        private double _ticketPromedio;
        private double _ventasReales;
        private double _ventasImportes;
        private double _ventasTotales;
        private double _efectivo;
        private double _tarjeta;
        private double _transferencia;
        private double _pagosImportes;
        private double _pagosProveedores;
        private double _pagosDeCaja;
        private double _pagosExternos;
        private double _cajasAbiertas;
        /// <summary>
        /// Chart data bound by the view, built in the constructor and not changed by consVentas.
        /// </summary>
        private SeriesCollection datos;
        private List<Domain.SistemaVentas.EF.Venta> ventas;
        private List<Domain.SistemaVentas.EF.Procedimientos.consDetalleVenta> _tickets;
        VentasApplication ventasApplication = new VentasApplication();
        CajasApplication cajasApplication = new CajasApplication();
        TicketsApplication ticketsApplication = new TicketsApplication();
        PagosApplication pagosApplication = new PagosApplication();
        public vmResumen()
        {
            Datos = new SeriesCollection
            {
                new LineSeries
                {
                    Values = new ChartValues<double> { 3, 5, 7, 4 }
                },
                new ColumnSeries
                {
                    Values = new ChartValues<decimal> { 5, 6, 2, 7 }
                }
            };
            // Today at midnight becomes today 06:00, and tomorrow at midnight becomes tomorrow
            // 05:59:59, a window of one second under 24 hours.
            FechaDesde = DateTime.Today;
            FechaHasta = DateTime.Today.AddDays(1);
        }
        public DateTime FechaReporte
        {
            get { return _fechaReporte; }
            set { _fechaReporte = value; OnPropertyChanged("FechaReporte"); }
        }
        public DateTime FechaDesde
        {
            get { return _fechaDesde; }
            // The six-hour offset is added on every assignment, so writing back a value already
            // read from FechaDesde shifts it another six hours.
            set { _fechaDesde = value.AddHours(6); OnPropertyChanged("FechaDesde"); }
        }
        public DateTime FechaHasta
        {
            get { return _fechaHasta; }
            // Adds 5:59:59 to the value it is given, so a date at midnight becomes the last second
            // before 06:00 that day.
            set { _fechaHasta = value.AddHours(5).AddMinutes(59).AddSeconds(59); OnPropertyChanged("FechaHasta"); }
        }

        public int Transacciones
        {
            get { return _transacciones; }
            set { _transacciones = value; OnPropertyChanged("Transacciones"); }
        }
        public double TicketPromedio
        {
            get { return _ticketPromedio; }
            set { _ticketPromedio = value; OnPropertyChanged("TicketPromedio"); }
        }

        public double VentasReales
        {
            get { return _ventasReales; }
            set { _ventasReales = value; OnPropertyChanged("VentasReales"); }
        }
        public double VentasImportes
        {
            get { return _ventasImportes; }
            set { _ventasImportes = value; OnPropertyChanged("VentasImportes"); }
        }

        public double VentasTotales
        {
            get { return _ventasTotales; }
            set { _ventasTotales = value; OnPropertyChanged("VentasTotales"); }
        }

        public double Efectivo
        {
            get { return _efectivo; }
            set { _efectivo = value; OnPropertyChanged("Efectivo"); }
        }
        public double Tarjeta
        {
            get { return _tarjeta; }
            set { _tarjeta = value; OnPropertyChanged("Tarjeta"); }
        }
        public double Transferencia
        {
            get { return _transferencia; }
            set { _transferencia = value; OnPropertyChanged("Transferencia"); }
        }

        public double PagosImportes
        {
            get { return _pagosImportes; }
            set { _pagosImportes = value; OnPropertyChanged("PagosImportes"); }
        }
        public double PagosProveedores
        {
            get { return _pagosProveedores; }
            set { _pagosProveedores = value; OnPropertyChanged("PagosProveedores"); }
        }
        public double PagosDeCaja
        {
            get { return _pagosDeCaja; }
            set { _pagosDeCaja = value; OnPropertyChanged("PagosDeCaja"); }
        }
        public double PagosExternos
        {
            get { return _pagosExternos; }
            set { _pagosExternos = value; OnPropertyChanged("PagosExternos"); }
        }
        public double CajasAbiertas
        {
            get { return _cajasAbiertas; }
            set { _cajasAbiertas = value; OnPropertyChanged("CajasAbiertas"); }
        }


        public SeriesCollection Datos
        {
            get { return datos; }
            set { datos = value; OnPropertyChanged("Datos"); }
        }
        public List<Domain.SistemaVentas.EF.Procedimientos.consDetalleVenta> Tickets
        {
            get { return _tickets; }
            set { _tickets = value;  OnPropertyChanged("Tickets"); }
        }
        public void consVentas()
        {
            // The loaded sales are kept in a field, but only their counts and sums are published.
            ventas = ventasApplication.consultarVentasPorFechas(FechaDesde, FechaHasta);
            Transacciones = ventas.Count();
            Tarjeta = ventas.Sum(d => d.Tarjeta);
            // Efectivo, Transferencia and TotalVenta are summed and cast to double, while Tarjeta
            // is assigned without a cast.
            Efectivo = (double)ventas.Sum(d => d.Efectivo);
            Transferencia = (double)ventas.Sum(d => d.Transferencia);
            VentasTotales = (double)ventas.Sum(d => d.TotalVenta);

            // Subtracts whatever VentasImportes currently holds, because this method does not
            // assign it.
            VentasReales = VentasTotales - VentasImportes;
            
            // Four payment queries over the same window fill separate totals, and each sums
            // TotalPago.
            PagosDeCaja = pagosApplication.ConsultarPorFechasDeCaja(FechaDesde, FechaHasta).Sum(d => d.TotalPago);
            PagosExternos = pagosApplication.ConsultarPorFechasExterno(FechaDesde, FechaHasta).Sum(d => d.TotalPago);
            PagosImportes=pagosApplication.ConsultarPorFechasImportes(FechaDesde, FechaHasta).Sum(d => d.TotalPago);
            PagosProveedores = pagosApplication.ConsultarPorFechasProveedores(FechaDesde, FechaHasta).Sum(d => d.TotalPago);
            // With no sales, 0.0 / 0 gives NaN, so the average is stored as 0. Otherwise it is
            // real sales divided by the transaction count, for example 900 / 3 = 300.
            if (Double.IsNaN(VentasReales / Transacciones))
            {
                TicketPromedio = 0;
            }
            else
                TicketPromedio = VentasReales / Transacciones;
            // Counts the registers the query returns for the window.
            CajasAbiertas = cajasApplication.cajasAbiertas(FechaDesde, FechaHasta).Count;
            // The ticket details loaded here are passed to the printout by Imprimir.
            Tickets = ticketsApplication.detalleDeVentas(FechaDesde, FechaHasta);
        }
        /// <summary>
        /// The paper size and user name are read from settings at print time. The argument after
        /// PagosDeCaja is the sum of external and register payments, not external payments alone.
        /// </summary>
        public void Imprimir()
        {
            ImpresionServicio imp = new ImpresionServicio();
            string tamanio = Settings.Default.TamanioImp;
            string NombreUsuario = Settings.Default.NombreUsuario;
            imp.imprimirResumen(FechaDesde, FechaHasta, VentasReales, VentasImportes, VentasTotales, Transacciones, PagosImportes, PagosProveedores, PagosDeCaja, PagosExternos+PagosDeCaja, TicketPromedio, NombreUsuario, Efectivo, Tarjeta,Transferencia,Tickets,tamanio);

        }

    }
}
