/*
 * Asks for a weight and returns it through the vmGramaje the caller passed in. When the
 * UsarBascula setting is on, the constructor opens the serial port named in settings, and each
 * chunk the scale sends is parsed into Cantidad on the UI thread. vmGramaje links Cantidad, Precio
 * and Venta, so setting the price or the amount to charge recalculates the others. Enter closes
 * with false, F5 with true, and closing releases the port.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SistemaVentasWPF.ViewModel;

namespace SistemaVentasWPF.View.Modal
{
    public partial class Gramaje : Window
    {        
        private SerialPort _puertoSerie;
        private System.Windows.Threading.Dispatcher _dispatcher;
        /// <summary>
        /// The constructor swaps this for the caller's instance, so the caller reads the weighed
        /// quantity from its own object after the dialog closes.
        /// </summary>
        public vmGramaje _data = new vmGramaje();
        public Gramaje(vmGramaje data)
        {
            InitializeComponent();
            _data = data;
            DataContext = _data;

            if (Properties.Settings.Default.UsarBascula)
            {
                try
                {
                    _dispatcher = Application.Current.Dispatcher;
                    
                    _puertoSerie = new SerialPort();
                    // Reads give up after 500 ms. The frame is 8 data bits, no parity and one stop
                    // bit, and port name and speed come from settings.
                    _puertoSerie.ReadTimeout = 500;
                    _puertoSerie.Parity = Parity.None;
                    _puertoSerie.DataBits = 8;
                    _puertoSerie.StopBits = StopBits.One;
                    _puertoSerie.PortName = Properties.Settings.Default.Com;
                    _puertoSerie.Handshake = Handshake.None;
                    _puertoSerie.BaudRate = Properties.Settings.Default.BauRate;
                    _puertoSerie.DataReceived += PuertoSerie_DataReceived;
                    _puertoSerie.Open();
                }
                catch (Exception ex)
                {
                    // A port that cannot open only shows this message; the dialog stays usable for
                    // typing the weight by hand.
                    MessageBox.Show("Error al inicializar el puerto serie: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Adding zero reassigns Precio, whose setter recomputes Venta and then Cantidad.
            _data.Precio += 0;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                DialogResult = false;
                return;
            }

            if (e.Key == Key.F5)
            {
                DialogResult = true;
                return;
            }
        }


        private void PuertoSerie_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string datos = _puertoSerie.ReadExisting();
            // Invoke blocks this serial thread until the UI thread has applied the reading. A
            // chunk that is not a number is skipped, since an exception here would end the program.
            if (decimal.TryParse(datos.Trim(), out decimal peso))
                _dispatcher.Invoke(() => _data.Cantidad = peso); // se actualiza el objeto y se ejecuta en base al hilo de la ventana

        }

        /// <summary>
        /// Frees the scale's port, so the next weighing can open it again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            _puertoSerie?.Close();
        }

        /// <summary>
        /// Needs the port opened by the constructor. WriteLine appends the port's newline to the
        /// message.
        /// </summary>
        public void EnviarDatos(string mensaje)
        {
            _puertoSerie.WriteLine(mensaje);
        }


    }

    public class vmGramaje : ViewModel.ObservableBase
    {
        private decimal cantidad;
        private string nombreProducto;
        private double venta;
        private double precio;
        
        public decimal Cantidad
        {
            get { return cantidad; }
            set { cantidad = value;  OnPropertyChanged("Cantidad"); }
        }

        public string NombreProducto
        {
            get { return nombreProducto; }
            set { nombreProducto = value; OnPropertyChanged("NombreProducto"); }
        }

        // Aplica para cuando por gramos
        public double Venta
        {
            get { return venta; }
            // Derives the quantity from the amount to charge: a Venta of 30 at a Precio of 120
            // gives a Cantidad of 0.25.
            set { venta = value; OnPropertyChanged("Venta");  Cantidad = (decimal)(venta / Precio);}
        }

        public double Precio
        {
            get { return precio; }
            // Recomputes Venta, which then recomputes Cantidad. For example, Cantidad 0.5 at
            // Precio 100 gives Venta 50, and Cantidad comes back as 0.5.
            set { precio = value; OnPropertyChanged("Precio"); Venta = (double)Cantidad * Precio; }
        }
    }
}
