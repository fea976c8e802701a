/*
 * Binds a configuration editor to its view model, which is created and loads its stored values
 * when the control loads; a failure while loading is shown in a notification. The two buttons save
 * through separate view model methods, one for the record and one for settings. The password box
 * copies its text into the view model on each key release, and numeric fields block keys through a
 * shared helper.
 */
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.ViewModel.ConfiguracionControles;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.ConfiguracionControles
{
    /// <summary>
    /// Lógica de interacción para ConfiguracionSivetel.xaml
    /// </summary>
    public partial class ConfiguracionSivetel : UserControl
    {
        vmConfiguracionSivetel vmConfiguracionSivetel;
        cNegocio.Auxiliares auxiliares = new cNegocio.Auxiliares();
        notificacion notificacion;

        public ConfiguracionSivetel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            try
            {
                vmConfiguracionSivetel = new vmConfiguracionSivetel();
                DataContext = vmConfiguracionSivetel;

                // The button and key handlers use this instance, so they need this load to have
                // succeeded.
                vmConfiguracionSivetel.ConsultarConfiguracion();
            }
            catch (Exception ex)
            {

                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            vmConfiguracionSivetel.Guardar();
        }

        private void PasswordBox_KeyUp(object sender, KeyEventArgs e)
        {
            var password = (PasswordBox)sender;
            // The password is copied by hand because PasswordBox.Password is not a bindable
            // dependency property.
            vmConfiguracionSivetel.Contrasena = password.Password;
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            vmConfiguracionSivetel.GuardarSettings();
        }

        private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
        {
            // Setting Handled stops the key from reaching the text box, so the helper's return
            // value decides whether the key is blocked.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }
    }
}
