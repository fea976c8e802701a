/*
 * Window for one report: the view model loads its rows at construction, the arrow buttons page
 * through them, and the print button sends the visual named print to a printer the user picks.
 */
using SistemaVentasWPF.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.ReportesImpresion
{
    /// <summary>
    /// Lógica de interacción para ProductosConPocaExistencia.xaml
    /// </summary>
    public partial class ProductosConPocaExistencia : Window
    {
        vmReporteProductosConPocaExistencia vm = new vmReporteProductosConPocaExistencia();
        public ProductosConPocaExistencia()
        {
            InitializeComponent();
            // DataContext is assigned before CargarDatos, so the loaded values reach the bindings
            // only through the view model's change notifications.
            this.DataContext = vm;
            vm.CargarDatos();
        }

        /// <summary>
        /// Only runs PrintVisual when the user confirms the dialog.
        /// </summary>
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
