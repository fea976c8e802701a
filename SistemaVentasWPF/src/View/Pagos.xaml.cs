/*
 * Provides the payments view: when loaded it creates a vmPagos, binds it as DataContext and loads
 * its data on a worker task. A button reloads the data the same way, and two other buttons ask the
 * view model to open the amounts and payment forms. Load errors are shown as error notifications.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.ViewModel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Pagos.xaml
    /// </summary>
    public partial class Pagos : UserControl
    {
        /// <summary>
        /// Assigned in UserControl_Loaded, so the button handlers depend on the control having
        /// loaded first.
        /// </summary>
        vmPagos vmPagos;
        notificacion notificacion;
        public Pagos()
        {
            InitializeComponent();
        }

        private void btnCrear_Click(object sender, RoutedEventArgs e)
        {

        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // CargarDatos runs on a worker thread; awaiting it brings its exception to this
                // catch.
                Task t = new Task(
                    () =>
                    {
                        vmPagos.CargarDatos();
                    });
                t.Start();
                await t;
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        private void btnMostar_Click(object sender, RoutedEventArgs e)
        {

        }

        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vmPagos = new vmPagos();
            // The DataContext is set before the data loads, so bindings attach to this instance
            // and receive its values once CargarDatos fills them.
            this.DataContext = vmPagos;
            try
            {
                // Loading runs off the UI thread, and awaiting the task sends any exception from
                // CargarDatos to the catch below.
                Task t = new Task(
                    () =>
                    {
                        vmPagos.CargarDatos();
                    });
                t.Start();
                await t;
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        private void btnPagoImporte_Click(object sender, RoutedEventArgs e)
        {
            vmPagos.AbrirImportes();
        }

        private void btnPago_Click(object sender, RoutedEventArgs e)
        {
            vmPagos.AbrirFormulario();
        }
    }
}
