using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SistemaVentasWPF.View.Modal
{
    public partial class ModalGenerico : Window
    {

        public double _valorDouble { get; set; }
        public int _valorInt { get; set; }
        public string _ValorString { get; set; }
        public long _ValorLong { get; set; }
        public bool _ValorBool { get; set; }
        public bool ValorFocus { get; set; }
        public ModalGenerico(string pregunta, bool muestraTextBox = false, string textBoxContent = "")
        {
            

            InitializeComponent();
            this.lblPregunta.Content = pregunta;
            this.textBoxRespuesta.Text = textBoxContent;
            this.textBoxRespuesta.Visibility = muestraTextBox ? Visibility.Visible : Visibility.Hidden;
            textBoxRespuesta.SelectAll();
            textBoxRespuesta.Focus();

        }

        /// <summary>
        /// A width or height of 0 or less keeps the window's own size.
        /// </summary>
        public ModalGenerico(string pregunta, bool muestraTextBox, string textBoxContent, int widthForma, int heightForma, string textLabel)
        {
            if (widthForma > 0)
                this.Width = widthForma;
            if (heightForma > 0)
                this.Height = heightForma;
            InitializeComponent();

            this.lblPregunta.Content = pregunta;
            this.textBoxRespuesta.Text = textBoxContent;
            lblRespuesta.Content = textLabel;
            this.textBoxRespuesta.Visibility = muestraTextBox ? Visibility.Visible : Visibility.Hidden;

        }
        public ModalGenerico(string pregunta, string textLabel, bool bandera)
        {
            InitializeComponent();
            lblPregunta.Content = pregunta;
            lblRespuesta.Content = textLabel;
            textBoxRespuesta.SelectAll();
            textBoxRespuesta.Focus();
        }

        public ModalGenerico(string pregunta, string textLabel, bool bandera, int widthForma, int heightForma)
        {
            if (widthForma > 0)
                this.Width = widthForma;
            if (heightForma > 0)
                this.Height = heightForma;
            InitializeComponent();
            lblPregunta.Content = pregunta;
            lblRespuesta.Content = textLabel;
            textBoxRespuesta.SelectAll();
            textBoxRespuesta.Focus();
        }


        /// <summary>
        /// Every typed value is reset and then parsed on its own, so a failed parse leaves 0 or
        /// false. For example, "12.5" gives double 12.5, int 0, long 0 and string "12.5", while
        /// "true" gives bool true and zeros for the numbers. The parses use the current culture.
        /// </summary>
        private void textBoxRespuesta_TextChanged(object sender, TextChangedEventArgs e)
        {
            _valorDouble = 0;
            _valorInt = 0;
            _ValorLong = 0;
            _ValorString = "";
            _ValorBool = false;
            
            try
            {
                _valorDouble = Double.Parse(this.textBoxRespuesta.Text);
                ValorFocus = false;
            }
            catch
            {
                //skip
            }
            try
            {
                _valorInt = int.Parse(this.textBoxRespuesta.Text);
                ValorFocus = false;
            }
            catch
            {
                //skip
            }
            try
            {
                _ValorLong = long.Parse(this.textBoxRespuesta.Text);
                ValorFocus = false;
            }
            catch
            {
                //skip
            }
            try
            {
                _ValorString = this.textBoxRespuesta.Text.ToString();
                ValorFocus = false;
            }
            catch
            {
                //skip
            }
            try
            {
                _ValorBool = bool.Parse(this.textBoxRespuesta.Text);
                ValorFocus = false;
            }
            catch
            {
                //skip
            }





        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textBoxRespuesta.Focus();
        }

        private void textBoxRespuesta_GotFocus(object sender, RoutedEventArgs e)
        {
            // Puts the caret at the end instead of selecting the text, so typing appends to any
            // prefilled content.
            textBoxRespuesta.Select(textBoxRespuesta.Text.Length, 0);
        }
    }
}
