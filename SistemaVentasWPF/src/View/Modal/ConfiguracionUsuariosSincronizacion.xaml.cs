/*
 * Code-behind for a user control that lists and edits sync users through a view model. The Loaded
 * handler creates the view model, sets it as the DataContext for bindings and loads the users. The
 * button handlers only forward to that view model, so they rely on Loaded having run first.
 */
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.Modal
{
    public partial class ConfiguracionUsuariosSincronizacion : UserControl
    {
        private ViewModel.Modal.vmConfiguracionUsuariosSincronizacion vmConfiguracionUsuariosSincronizacion;

        public ConfiguracionUsuariosSincronizacion()
        {
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vmConfiguracionUsuariosSincronizacion = new ViewModel.Modal.vmConfiguracionUsuariosSincronizacion();
            this.DataContext = vmConfiguracionUsuariosSincronizacion;
            vmConfiguracionUsuariosSincronizacion.CargarUsuarios();
        }

        private void btnNuevoUsuario_Click(object sender, RoutedEventArgs e)
        {
            vmConfiguracionUsuariosSincronizacion.RegistrarUsuario();
        }

        private void btnEliminar_Click(object sender, RoutedEventArgs e)
        {
            // The delete button's CommandParameter must hold a boxed int user id, or this cast
            // throws.
            int idusuario = (int)((Button)sender).CommandParameter;
            vmConfiguracionUsuariosSincronizacion.EliminarUsuario(idusuario);
        }
    }
}
