/*
 * Ticket list control that, on load, creates `vmTickets`, binds it and calls `CargarDatos` on a
 * background task. The refresh button reloads the data synchronously. Each row's show button
 * passes its ticket id through `CommandParameter` to open a modal detail window.
 */
using SistemaVentasWPF.ViewModel.ReportesControles;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.ReportesControles
{
    /// <summary>
    /// Lógica de interacción para Tickets.xaml
    /// </summary>
    public partial class Tickets : UserControl
    {
        vmTickets? _vmTickets;
        public Tickets()
        {
            InitializeComponent();
        }

        private void cmbUsuarios_GotFocus(object sender, RoutedEventArgs e)
        {
            // Opens the user combo's drop-down as soon as it gains focus, so no extra click is
            // needed.
            cmbUsuarios.IsDropDownOpen = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _vmTickets = new vmTickets();
            DataContext = _vmTickets;
            Task hilo = new Task(() => {
                // Runs on a thread-pool thread after `Loaded` has returned.
                _vmTickets.CargarDatos();
            });
            hilo.Start();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // `_vmTickets` is nullable and is set only in `UserControl_Loaded`, so this handler
            // relies on Loaded having run.
            _vmTickets.CargarDatos();
        }

        private void btnMostar_Click(object sender, RoutedEventArgs e)
        {
            // `CommandParameter` must hold a boxed int; the unboxing cast throws for any other
            // value.
            int idTicket = (int)((Button)sender).CommandParameter;
            Modal.DetalleTicket detalleTicket= new Modal.DetalleTicket(idTicket);
            detalleTicket.ShowDialog();

        }
    }
}
