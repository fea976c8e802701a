/*
 * Asks for a cash amount for a deposit (1) or a withdrawal (2), titled to match. The caller then
 * reads the amount from txtEfectivo when the dialog returns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SistemaVentasWPF.cNegocio;

namespace SistemaVentasWPF.View.Modal
{
    public partial class IngresoEfectivo : Window
    {
        Auxiliares auxiliares = new Auxiliares();
        public IngresoEfectivo(int movimiento = 1)
        {
            // Any other movement value leaves the title unchanged.
            if (movimiento == 1)
            {
                this.Title = "Ingreso de efectivo";
            }
            else if (movimiento == 2)
            {
                this.Title = "Retiro de efectivo";
            }

            InitializeComponent();
            this.txtEfectivo.Focus();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Enter)
            {
                DialogResult = false;
                return;
            }

            // Enter cancels; F5 accepts only when the box holds text.
            if (e.Key == Key.F5 && txtEfectivo.Text.Length > 0)
            {
                DialogResult = true;
                return;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (txtEfectivo.Text.Length > 0)
            {
                this.DialogResult = true;
            }
            else
            {
                this.DialogResult = false;
            }
        }

        private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
        {
            // Uses the whole-number filter from Auxiliares, while TextBox_KeyDown uses the decimal
            // one.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                DialogResult = false;
            }
            else if (e.Key == Key.F5)
            {
                // Unlike Window_KeyDown, F5 here accepts without checking that txtEfectivo has
                // text.
                DialogResult = true;
            }

            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }
    }
}
