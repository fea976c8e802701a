/*
 * Shows per-product expiry-alert settings in a list bound to a view model. The user can edit one
 * product's alert days through a numeric modal dialog, save every row at once, or filter the list
 * by pressing Enter in the search box. The view model is created and becomes the DataContext on
 * Loaded, so the edit, search and bulk-save handlers depend on Loaded having run first. A single
 * edit is saved through the application object and a bulk save through the view model, and both
 * then query the list again. Each result is reported in a notification window.
 */
using SistemaVentasWPF.View.Modal;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.ConfiguracionControles
{
    /// <summary>
    /// Lógica de interacción para ConfiguracionLotes.xaml
    /// </summary>

    public partial class ConfiguracionLotes : UserControl
    {
        /// <summary>
        /// Used only by the single-row edit; the bulk save goes through the view model.
        /// </summary>
        SistemaVentasWPF.cNegocio.SistemaVentas.CaducidadesApplication caducidadesApplication = new cNegocio.SistemaVentas.CaducidadesApplication();
        ViewModel.ConfiguracionControles.vmConfiguracionLotes vmConfiguracionLotes;
        public ConfiguracionLotes()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            vmConfiguracionLotes = new ViewModel.ConfiguracionControles.vmConfiguracionLotes();
            DataContext = vmConfiguracionLotes;
            // Fills Caducidades, the list that the edit and search handlers read from.
            vmConfiguracionLotes.consultarCaducidades();
        }


        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            notificacion M_alerta;
            try
            {

                // The product id comes from the button's CommandParameter; a value that is not a
                // string makes this cast throw, and the catch reports it as an error.
                string idProducto = (string)((Button)sender).CommandParameter;

                // If no row matches, Find returns null and reading Dias throws, which also ends in
                // the error notification.
                int valor = vmConfiguracionLotes.Caducidades.Find(d => d.IdProducto == idProducto).Dias;

                ModalGenerico modalGenerico = new ModalGenerico("Indica los días para la alerta", true, "Configurar días", 380, 150, valor);
                modalGenerico.ShowDialog();

                if (modalGenerico.DialogResult.Value)
                {
                    var caducidad = vmConfiguracionLotes.Caducidades.Where(d => d.IdProducto == idProducto).FirstOrDefault();
                    caducidad.Dias = modalGenerico._ValorInt;
                    caducidadesApplication.actulizaConfiguracionLote(caducidad);
                    M_alerta = new notificacion("Correcto", $"Se actualizó correctamente", "correcto");
                    // Querying again makes the list show the stored values instead of the object
                    // edited in memory.
                    vmConfiguracionLotes.consultarCaducidades();

                }
                else
                {
                    M_alerta = new notificacion("Aviso", "No se guardaron los cambios", "info");
                }

                M_alerta.Show();
            }
            catch (Exception ex)
            {

                M_alerta = new notificacion("Error", $"Ocurrió un error {ex.Message}", "error");
                M_alerta.Show();
            }
        }

        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var texto = txtBuscar.Text;

                // Matches the name without regard to case, or the id as typed; for example, "ab"
                // matches a product named "Cable". The results go to CaducidadesBusqueda and
                // Caducidades stays whole, so later searches and edits still see every row.
                vmConfiguracionLotes.CaducidadesBusqueda = vmConfiguracionLotes.Caducidades
                    .FindAll(d => d.Nombre.ToLower().Contains(texto.ToLower()) || d.IdProducto.ToString().Contains(texto));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            notificacion M_alerta;
            try
            {
                vmConfiguracionLotes.ActualizaTodos();
                M_alerta = new notificacion("Correcto", $"Se actualizaron correctamente", "correcto");
                vmConfiguracionLotes.consultarCaducidades();
            }
            catch (Exception ex)
            {

                M_alerta = new notificacion("Error", $"Ocurrió un error {ex.Message}", "error");
                
            }

            // Show is placed after the try/catch because both branches assign M_alerta.
            M_alerta.Show();
        }

       

    }
}
