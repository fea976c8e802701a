/*
 * Report window bound to vmReporteProductosSinVentas, which loads its data once at construction.
 * Paging is left to the view model, and the print button prints the visual named print.
 */
using SistemaVentasWPF.ViewModel;
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.ViewModel.ReportesImpresion;

namespace SistemaVentasWPF.View.ReportesImpresion
{
    /// <summary>
    /// Lógica de interacción para ProductosSinVentas.xaml
    /// </summary>
    public partial class ProductosSinVentas : Window
    {
        vmReporteProductosSinVentas vm = new vmReporteProductosSinVentas();
        public ProductosSinVentas()
        {
            InitializeComponent();
            this.DataContext = vm;
            // Runs after DataContext is set, so the bindings already point at this view model when
            // the data arrives.
            vm.CargarDatos();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.MaxPage = 1;
            printDialog.SelectedPagesEnabled = true;
            printDialog.UserPageRangeEnabled = true;
            // ShowDialog returns a nullable bool, and only an explicit true leads to printing, so
            // cancel or close prints nothing.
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
