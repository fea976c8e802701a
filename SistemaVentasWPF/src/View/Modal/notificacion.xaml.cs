/*
 * Shows a small topmost message window in the bottom-right corner of the primary screen, and the
 * window closes itself about three seconds after it loads. Its title, message, colour and icon are
 * bound to a small observable object, and the constructor fills that object from its arguments.
 * The type string selects the colour and the icon. The close button ends the window sooner.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para notificacion.xaml
    /// </summary>
    
    public class vmNotificacion: ViewModel.ObservableBase
    {
        private string titulo;
        public string Titulo
        {
            get { return titulo; }
            set { titulo = value;OnPropertyChanged("Titulo"); }
        }

        private string mensaje;
        public string Mensaje
        {
            get { return mensaje; }
            set { mensaje = value;OnPropertyChanged("Mensaje"); }
        }

        private SolidColorBrush color;
        /// <summary>
        /// Change notifications use the exact name "_Color", so bindings must refer to it by that
        /// name.
        /// </summary>
        public SolidColorBrush _Color
        {
            get { return color; }
            set { color = value;OnPropertyChanged("_Color"); }
        }

        private string icono;
        public string Icono
        {
            get { return icono; }
            set { icono = value;OnPropertyChanged("Icono"); }
        }

    }
    
    public partial class notificacion : Window
    {
        vmNotificacion dataMsg = new vmNotificacion();
        public notificacion(string titulo, string mensaje, string tipo)
        {
            wi = SystemParameters.FullPrimaryScreenWidth;
            he = SystemParameters.FullPrimaryScreenHeight;
            Topmost = true;
            InitializeComponent();

            // Only the inner grid receives the data object, so only bindings inside gPrincial can
            // see it.
            gPrincial.DataContext = dataMsg;


            dataMsg.Titulo = titulo;
            dataMsg.Mensaje = mensaje;
            
            
            // Width and Height are read after InitializeComponent, so the sizes from the XAML
            // apply. For example, a 1920 by 1040 screen area and a 300 by 100 window give Left
            // 1620 and Top 940.
            Left = wi - Width;
            Top = he - Height;
            

            switch (tipo)
            {
                case "correcto":
                    dataMsg._Color = Brushes.ForestGreen;
                    dataMsg.Icono = "Solid_Check";
                    break;
                case "error":
                    dataMsg._Color = Brushes.DarkRed;
                    dataMsg.Icono = "Solid_ExclamationTriangle";
                    break;
                case "info":
                    dataMsg._Color = Brushes.Gold;
                    dataMsg.Icono = "Solid_Info";
                    break;
                // Any other type gets light green and leaves Icono unset.
                default:
                    dataMsg._Color = Brushes.LightGreen;
                    break;
            }

        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The three-second sleep runs on a task instead of the UI thread, so the window stays
            // responsive. The await resumes on the UI thread, where calling Close is allowed.
            Task l_VentanaTemporal = new Task(() =>
            {
                cerrar();
            });

            l_VentanaTemporal.Start();

            await l_VentanaTemporal;

            Close();
        }

        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cerrar()
        {
            System.Threading.Thread.Sleep(3000);
        }

        public double wi;
        public double he;
        
    }
}
