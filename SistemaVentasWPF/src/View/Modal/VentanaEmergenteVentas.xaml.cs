/*
 * Hosts any user control inside a titled window of a chosen size and closes that window when
 * Escape is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para VentanaEmergenteVentas.xaml
    /// </summary>
    public partial class VentanaEmergenteVentas : Window
    {
        public VentanaEmergenteVentas(UserControl _contenido, string titulo, int w = 910, int h = 620)
        {
            // The size is set before InitializeComponent, so a Width or Height set in the XAML
            // would replace these values, which default to 910 by 620.
            Width = w;
            Height = h;
            InitializeComponent();
            contenido.Content = _contenido;
            Title = titulo; 
        }

        /// <summary>
        /// PreviewKeyDown tunnels down from the window, so Escape closes it even when a child
        /// control has focus.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
