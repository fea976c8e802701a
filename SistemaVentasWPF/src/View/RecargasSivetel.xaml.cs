/*
 * A dialog for a phone top-up. On Loaded it creates vmRecargasSivetel and asks it to load
 * products, the company buttons set the company, and the confirm button runs RealizarRecarga. The
 * result is copied into the public dataRecarga for the caller, and setting DialogResult to true
 * closes the dialog.
 */
using Newtonsoft.Json;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.ViewModel.observables;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para RecargasSivetel.xaml
    /// </summary>
    public partial class RecargasSivetel : Window
    {
        vmRecargasSivetel vmRecargasSivetel;

        Auxiliares auxiliares = new Auxiliares();

        /// <summary>
        /// Starts as an empty instance, so the caller reads a non-null object even when no top-up
        /// succeeded.
        /// </summary>
        public Data dataRecarga = new Data();

        public RecargasSivetel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vmRecargasSivetel = new vmRecargasSivetel();
            DataContext = vmRecargasSivetel;
            vmRecargasSivetel.ConsultarProductos();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // The button named Att maps to "Nextel - ATT", and every other button's Name is used
            // as the company text, so those XAML names must match the company values.
            if (button.Name == "Att")
            {
                vmRecargasSivetel.Compania = "Nextel - ATT";
            }
            else
            {
                vmRecargasSivetel.Compania = button.Name;
            }
        }

        private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
        {
            // A true result marks the key as handled, which stops it from reaching the text box.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // The UI thread blocks until the top-up finishes. Task.Run lets RealizarRecarga
            // continue on the thread pool, and GetResult rethrows any exception here.
            Task.Run(async () =>
            {
                await vmRecargasSivetel.RealizarRecarga();
            }).GetAwaiter().GetResult();
            dataRecarga = vmRecargasSivetel.RespuestaRecarga;
            if (dataRecarga.producto != null)
            {
                DialogResult = true;
            }
        }
    }
}
