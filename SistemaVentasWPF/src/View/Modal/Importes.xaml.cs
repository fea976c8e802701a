/*
 * Lists amounts from vmImportes and opens a payment form for the row whose button was clicked. The
 * list reloads once that form closes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.ViewModel.Modal;

namespace SistemaVentasWPF.View.Modal
{
    public partial class Importes : Window
    {
        private vmImportes vmImportes;

        public Importes()
        {
            InitializeComponent();
            vmImportes = new vmImportes();
            DataContext = vmImportes;
            vmImportes.ConsultarDatos();





        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter must hold a boxed long that matches the Id of a loaded
            // row.
            long id = (long)((Button)sender).CommandParameter;
            var resultado = vmImportes.Importes.Where(d => d.Id == id).FirstOrDefault();
            new FormularioPago(resultado.Total,2,resultado.Cantidad, id, resultado.IdTicket).ShowDialog();
            vmImportes.ConsultarDatos();
        }
    }
}
