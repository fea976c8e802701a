/*
 * Shows loyalty-system data through a view model that is built together with the control. Each
 * Loaded event sets that same instance as the DataContext and queries it again, so reloading the
 * control reuses the view model instead of replacing it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.View.ConfiguracionControles
{
    /// <summary>
    /// Lógica de interacción para CongifuracionSistemaLealtad.xaml
    /// </summary>
    public partial class CongifuracionSistemaLealtad : UserControl
    {
        /// <summary>
        /// Created by the field initializer, so it exists before the first Loaded event.
        /// </summary>
        private ViewModel.ConfiguracionControles.vmConfiguracionSistemaLealtad _vmConfiguracionSistemaLealtad = new ViewModel.ConfiguracionControles.vmConfiguracionSistemaLealtad();
        public CongifuracionSistemaLealtad()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = _vmConfiguracionSistemaLealtad;
            _vmConfiguracionSistemaLealtad.ConsultarDatos();
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            var key = e.Key;
        }

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
