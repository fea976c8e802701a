/*
 * Shows a message with an optional single input. The type of the default value passed picks the
 * input kind: int, decimal or string. Each constructor fills a vmModalGenerico, shows only the
 * matching text box and focuses it. The view model becomes DataContext when the window loads.
 * Accepting copies all three values into public fields, which the caller reads after ShowDialog.
 */
using System.Windows;
using System.Windows.Input;


namespace SistemaVentasWPF.View.Modal
{
    public partial class ModalGenerico : Window
    {
        public vmModalGenerico vmModalGenerico = new vmModalGenerico();
        /// <summary>
        /// Button_Click fills these only when the dialog is accepted; otherwise they keep these
        /// defaults.
        /// </summary>
        public int _ValorInt = 0;
        public string _ValorString = "";
        public decimal _valorDecimal = 0;

        public ModalGenerico(string texto, bool usa_input, string titulo, int width, int heigth, int valorIntDefault)
        {
            vmModalGenerico.Texto = texto;
            vmModalGenerico.Usa_input = usa_input;
            vmModalGenerico.ValorInt = valorIntDefault;

            this.Title = titulo;
            this.Height = heigth;
            this.Width = width;
            if (!usa_input)
            {
                // Without an input, the form area is hidden. Otherwise MostrarForm stays Visible,
                // the default value of Visibility.
                vmModalGenerico.MostrarForm = Visibility.Hidden;
            }

            vmModalGenerico.MostrarInputInt = Visibility.Visible;
            vmModalGenerico.MostrarInputDecimal = Visibility.Hidden;
            vmModalGenerico.MostrarInputString = Visibility.Hidden;
            InitializeComponent();
            txtInt.Focus();
        }

        public ModalGenerico(string texto, bool usa_input, string titulo, int width, int heigth, decimal valorDecimalDefault)
        {
            vmModalGenerico.Texto = texto;
            vmModalGenerico.Usa_input = usa_input;
            vmModalGenerico.ValorDecimal = valorDecimalDefault;

            this.Title = titulo;
            this.Height = heigth;
            this.Width = width;
            if (!usa_input)
            {
                vmModalGenerico.MostrarForm = Visibility.Hidden;
            }

            vmModalGenerico.MostrarInputInt = Visibility.Hidden;
            vmModalGenerico.MostrarInputDecimal = Visibility.Visible;
            vmModalGenerico.MostrarInputString = Visibility.Hidden;
            InitializeComponent();
            txtDecimal.Focus();
        }

        public ModalGenerico(string texto, bool usa_input, string titulo, int width, int heigth, string valorStringDefault)
        {
            vmModalGenerico.Texto = texto;
            vmModalGenerico.Usa_input = usa_input;
            vmModalGenerico.ValorString = valorStringDefault;

            this.Title = titulo;
            this.Height = heigth;
            this.Width = width;
            if (!usa_input)
            {
                vmModalGenerico.MostrarForm = Visibility.Hidden;
            }

            vmModalGenerico.MostrarInputInt = Visibility.Hidden;
            vmModalGenerico.MostrarInputDecimal = Visibility.Hidden;
            vmModalGenerico.MostrarInputString = Visibility.Visible;
            InitializeComponent();
            txtString.Focus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = vmModalGenerico;
            txtString.SelectAll();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Passing any one check accepts the dialog. Inputs not in use keep 0, so ValorInt >= 0
            // usually decides: a string modal left empty still returns true because ValorInt is 0.
            if((vmModalGenerico.ValorInt >= 0) || (vmModalGenerico.ValorString.Length > 0) || (vmModalGenerico.ValorDecimal >= 0))
            {
                this._ValorInt = vmModalGenerico.ValorInt;
                this._ValorString = vmModalGenerico.ValorString;
                this._valorDecimal = vmModalGenerico.ValorDecimal;
                this.DialogResult = true;
            }
            else
            {
                // Reaching this needs a negative ValorInt as well as failing the other two checks.
                this.DialogResult = false;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter cancels without copying any value.
                DialogResult = false;
                return;
            }

            if (e.Key == Key.F5)
            {
                // F5 goes through the same check and copying as the button.
                Button_Click(sender, e);
                return;
            }
        }
    }
}
