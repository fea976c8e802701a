using System;
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.ViewModel.ReportesImpresion;

namespace SistemaVentasWPF.View.ReportesImpresion
{
    /// <summary>
    /// Lógica de interacción para ReporteEstadoResultados.xaml
    /// </summary>
    public partial class ReporteEstadoResultados : Window
    {
        vmReporteEstadoResultado vm;
        public ReporteEstadoResultados(DateTime desde, DateTime hasta)
        {
            InitializeComponent();
            // The view model needs the date range, so it is created in the constructor. Changing
            // the range means opening a new window.
            vm = new vmReporteEstadoResultado(desde, hasta);
            // The percentages raise no change, so the data is loaded before the window binds them.
            vm.CargarDatos();
            this.DataContext = vm;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The print grid is printed as shown on screen, and MaxPage limits the page range to
            // 1.
            PrintDialog printDialog = new PrintDialog();
            printDialog.MaxPage = 1;
            printDialog.SelectedPagesEnabled = true;
            printDialog.UserPageRangeEnabled = true;
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(print, "prueba");
            }
        }
    }
}
