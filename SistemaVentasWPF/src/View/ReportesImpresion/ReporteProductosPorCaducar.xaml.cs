/*
 * Report window bound to vmReportePorCaducar. The view model loads its data when the window is
 * created, and the left and right buttons step its pages back and forth. The print button prints
 * the visual named print.
 */
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.ViewModel.ReportesImpresion;

namespace SistemaVentasWPF.View.ReportesImpresion
{
    /// <summary>
    /// Lógica de interacción para ReporteProductosPorCaducar.xaml
    /// </summary>
    public partial class ReporteProductosPorCaducar : Window
    {
        vmReportePorCaducar vm = new vmReportePorCaducar();
        public ReporteProductosPorCaducar()
        {
            InitializeComponent();
            this.DataContext = vm;
            // Called after DataContext is set, so loaded values reach the window through the view
            // model's change notifications.
            vm.CargarDatos();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.MaxPage = 1;
            printDialog.SelectedPagesEnabled = true;
            printDialog.UserPageRangeEnabled = true;
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(print, "prueba");
            }
        }
        /// <summary>
        /// Paging state lives in the view model, and these handlers only forward the click.
        /// </summary>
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
