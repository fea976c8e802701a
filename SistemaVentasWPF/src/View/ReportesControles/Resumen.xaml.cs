/*
 * Sales summary control that, on load, creates `vmResumen` with a range of one day and binds it.
 * It then runs `consVentas` on a background task, so `Loaded` returns without waiting for the
 * query. The buttons re-run the query on the UI thread or call `Imprimir`.
 */
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.View.ReportesImpresion;
using SistemaVentasWPF.ViewModel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.ReportesControles
{
    /// <summary>
    /// Lógica de interacción para Resumen.xaml
    /// </summary>
    public partial class Resumen : UserControl
    {
        vmResumen data;
        public Resumen()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            data.consVentas();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            data = new vmResumen();
            data.FechaDesde = DateTime.Today;
            // Both values are midnights. For example, FechaDesde is today at 00:00 and FechaHasta
            // is the next day at 00:00, so the range covers exactly today.
            data.FechaHasta = DateTime.Today.AddDays(1);
            DataContext = data;
         // The task is created and then started on the thread pool, so `consVentas` runs off the
         // UI thread and may still be running when the user clicks a button.
         Task hilo  =   new Task(() => {

               data.consVentas();
            });
            hilo.Start();

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {

            data.Imprimir();
        }
    }
}
