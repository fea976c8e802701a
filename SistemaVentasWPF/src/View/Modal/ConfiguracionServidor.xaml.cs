/*
 * Code-behind for a WPF window whose constructor only builds its XAML-defined layout.
 */
using System.Windows;

namespace SistemaVentasWPF.View.Modal
{
    public partial class ConfiguracionServidor : Window
    {
        public ConfiguracionServidor()
        {
            InitializeComponent();
        }
    }
}
