/*
 * A WPF dialog for paying services: loading creates the view model, binds it as DataContext and
 * requests the service list. Service buttons pick the entry whose codigo matches the button name.
 * The pay button runs the payment, copies the response into dataPago and closes with a true result
 * only when a product came back.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.ViewModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Interaction logic for PagoServiciosSivetel.xaml
    /// </summary>
    public partial class PagoServiciosSivetel : Window
    {
        vmPagosServiciosSivetel vmPagosServiciosSivetel;
        public Data dataPago = new Data();
        Auxiliares auxiliares = new Auxiliares();
        public PagoServiciosSivetel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vmPagosServiciosSivetel = new vmPagosServiciosSivetel();
            this.DataContext = vmPagosServiciosSivetel;
            vmPagosServiciosSivetel.ConsultarServivios();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            // FirstOrDefault leaves Servicio null when no codigo equals the button's Name.
            vmPagosServiciosSivetel.Servicio = vmPagosServiciosSivetel.Servicios.Where(d => d.codigo == btn.Name).FirstOrDefault();
        }

        private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
        {
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return ends the dialog with a false result, before the decimal filter runs.
                this.DialogResult = false;
            }
            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            
            // The UI thread blocks until RealizarPago completes, so RespuestaPago is filled before
            // it is read.
            Task.Run(async () =>
            {
                await vmPagosServiciosSivetel.RealizarPago();

            }).GetAwaiter().GetResult();
            dataPago = vmPagosServiciosSivetel.RespuestaPago;

            // With no producto, DialogResult stays unset and the window remains open.
            if (dataPago.producto != null)
            {
                this.DialogResult = true;
            }
        }
    }
}
