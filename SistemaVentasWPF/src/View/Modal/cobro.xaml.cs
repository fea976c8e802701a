/*
 * Runs the payment step of a sale as a modal window. The constructor puts the sale amount into the
 * view model as both Venta and Efectivo and binds it as DataContext. Escape closes the window with
 * DialogResult false. Enter or the button, while the view model reports formularioOk, runs
 * CobroFinal. CobroFinal applies points through the view model, adds points when a customer is
 * chosen, and closes with DialogResult true; on failure it re-enables the window and shows the
 * error.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para Cobro.xaml
    /// </summary>
    public partial class Cobro : Window
    {
        notificacion notificacion;
        public vmCobro _vmCobro = new vmCobro();
        Auxiliares auxiliares = new Auxiliares();
        public Cobro(double Venta)
        {
            InitializeComponent();
             _vmCobro.Venta = Venta;
            // Cash starts equal to the amount due, so a sale of 150.0 opens with Efectivo 150.0
            // already filled in.
            _vmCobro.Efectivo = Venta;

            this.DataContext = _vmCobro;
            txtEfectivo.Focus();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting the prefilled amount once the window has loaded lets the first keystroke
            // replace it.
            txtEfectivo.SelectAll();
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                // Setting DialogResult closes the dialog, and the caller's ShowDialog returns
                // false.
                this.DialogResult = false;
                return;
            }
            // formularioOk gates the charge, so Enter on an invalid form does nothing.
            if (e.Key == Key.Enter && _vmCobro.formularioOk) 
            {
               
                CobroFinal();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_vmCobro.formularioOk)
            {
                CobroFinal();
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
            }
            else if (e.Key == Key.Enter && _vmCobro.formularioOk)
            {
                CobroFinal();
            }
            // The helper's result decides whether the key reaches the TextBox. It runs after the
            // Escape and Enter checks, so those keys have already acted.
            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }

        private void btnCliente_Click(object sender, RoutedEventArgs e)
        {
            _vmCobro.BuscarCliente();
        }

        private void btnNuevoCliente_Click(object sender, RoutedEventArgs e)
        {
            _vmCobro.RegistrarCliente();
        }
        public async void CobroFinal()
        {
            try
            {
                // No second Enter or click reaches the window while the points are settled.
                IsEnabled = false;
                await _vmCobro.UsarPuntos();
                // Points are accumulated only for a customer whose id is not 0; UsarPuntos runs
                // either way.
                if(_vmCobro.Cliente.id != 0) { 
                            await _vmCobro.AcumularPuntos();
                }
                // A true DialogResult closes the window and tells the caller the payment went
                // through.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                // The window is enabled again so the user can correct the input and retry.
                IsEnabled = true;
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }
    }
}
