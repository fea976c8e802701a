/*
 * Report dashboard control that, once loaded, builds its view model, makes it the DataContext and
 * fills the top-sellers and sales-per-year data. Any exception during that load is shown in an
 * error notification and also written to the general log. The button handlers do one of two
 * things: re-run the top-sellers query, or open one of several print-report windows modally. The
 * profit and income-statement reports take the date range held by the view model. Because `data`
 * is assigned only in `UserControl_Loaded`, every handler that reads it depends on that event
 * having run first.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.ReportesControles
{
    /// <summary>
    /// Lógica de interacción para Generales.xaml
    /// </summary>
    public partial class Generales : UserControl
    {
        ViewModel.vmGenerales data;
        Modal.notificacion notificacion;
        public Generales()
        {
            InitializeComponent();
        }

        cNegocio.Servicios.RegistroLogs registroLogs = new cNegocio.Servicios.RegistroLogs();
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The view model is built on Loaded rather than in the constructor. It is bound
                // before the two queries so that the bindings observe the same instance the
                // queries fill.
                data = new ViewModel.vmGenerales();
                DataContext = data;
                data.consTopVendidos();
                data.VentasPorAnio();
            }
            catch (Exception ex)
            {

                notificacion = new Modal.notificacion("Error", ex.Message, "error");
                notificacion.Show();
                // The log line holds the current time, the running method's name (resolved by
                // reflection, here `UserControl_Loaded`) and the exception message.
                registroLogs.guardarGeneralesLog($"{DateTime.Now} {System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
            }
            
        }


       

        

        private void PieChart_DataClick(object sender, ChartPoint chartPoint)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Re-runs only the top-sellers query on the UI thread; the per-year data is left as
            // loaded.
            data.consTopVendidos();
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            View.ReportesImpresion.ProductosConPocaExistencia existencia = new View.ReportesImpresion.ProductosConPocaExistencia();
            // `ShowDialog` blocks this handler until the report window closes; the other report
            // handlers below behave the same way.
            existencia.ShowDialog();
        }

        private void ImprimirPorCaducar(object sender, RoutedEventArgs e)
        {
            View.ReportesImpresion.ReporteProductosPorCaducar existencia = new View.ReportesImpresion.ReporteProductosPorCaducar();
            existencia.ShowDialog();
        }

        private void ImprimirProductosSinVentas(object sender, RoutedEventArgs e)
        {
            View.ReportesImpresion.ProductosSinVentas productosSinVentas = new View.ReportesImpresion.ProductosSinVentas();
            productosSinVentas.ShowDialog();
        }

        private void ImprimrGanancias(object sender, RoutedEventArgs e)
        {
            // The report gets whatever `FechaDesde` and `FechaHasta` the view model holds at click
            // time.
            View.ReportesImpresion.ReporteGanancias reporteGanancias = new View.ReportesImpresion.ReporteGanancias(data.FechaDesde, data.FechaHasta);
            reporteGanancias.ShowDialog();
        }

        private void ImprimirEstadoResultado(object sender, RoutedEventArgs e)
        {
            View.ReportesImpresion.ReporteEstadoResultados reporteGanancias = new View.ReportesImpresion.ReporteEstadoResultados(data.FechaDesde,data.FechaHasta);
            reporteGanancias.ShowDialog();
        }
    }
}
