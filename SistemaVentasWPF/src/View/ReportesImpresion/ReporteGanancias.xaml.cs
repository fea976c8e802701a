/*
 * Report window over a date range. The desde and hasta values go into the view model's
 * constructor. The view model then loads its data and pages through it for the arrow buttons. The
 * print button prints the visual named print.
 */
using SistemaVentasWPF.ViewModel.ReportesImpresion;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.ReportesImpresion
{
    /// <summary>
    /// Lógica de interacción para ReporteGanancias.xaml
    /// </summary>
    public partial class ReporteGanancias : Window
    {
        vmReporteGanancias vm;
        public ReporteGanancias(DateTime desde, DateTime hasta)
        {
            InitializeComponent();
            // The view model is built from the range before DataContext is set, so the bindings
            // attach to the same instance that CargarDatos then fills.
            vm = new vmReporteGanancias(desde, hasta);
            this.DataContext = vm;
            vm.CargarDatos();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.MaxPage = 1;
            printDialog.SelectedPagesEnabled = true;
            printDialog.UserPageRangeEnabled = true;
            // Printing happens only when the dialog returns true.
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(print, "prueba");
            }
        }

        private void Button_Click_R(object sender, RoutedEventArgs e)
        {
            vm.SiguientePagina();
        }
        private void Button_Click_L(object sender, RoutedEventArgs e)
        {
            vm.AnteriorPagina();
        }
    }
}
