/*
 * Hosts one vmConfiguracion for the settings screen. The control binds it and reloads its data
 * each time the control is loaded, and it sends every button through Ejecutar, which runs the
 * view-model call and reports either success or the exception's message in a notificacion. The
 * delete buttons carry the group id or the product code in their CommandParameter.
 */
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// The settings screen: the ticket layout, fees, scale, tables and product groups of
    /// vmConfiguracion, and a tab for each of the other settings controls.
    /// </summary>
    public partial class Configuracion : UserControl
    {
        /// <summary>
        /// Created once with the control, so the same view-model and its state outlive each Loaded
        /// event.
        /// </summary>
        vmConfiguracion vmConfiguracion = new vmConfiguracion();

        public Configuracion()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF raises Loaded each time the control rejoins the visual tree, so every return to
            // this screen queries all the settings again.
            DataContext = vmConfiguracion;
            vmConfiguracion.consultarTodo();
        }

        /// <summary>
        /// Shows the success message only when accion returns; any exception is caught and its
        /// Message is shown, and nothing is rethrown.
        /// </summary>
        private void Ejecutar(Action accion, string mensaje)
        {
            try
            {
                accion();
                new notificacion("Correcto", mensaje, "correcto").Show();
            }
            catch (Exception ex)
            {
                new notificacion("Error", ex.Message, "error").Show();
            }
        }

        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            Ejecutar(vmConfiguracion.Guardar, "Se guardó la configuración");
        }

        private void btnVistaPrevia_Click(object sender, RoutedEventArgs e)
        {
            Ejecutar(vmConfiguracion.VistaPreviaImpresion, "Se imprimió la vista previa");
        }

        private void btnNuevoGrupo_Click(object sender, RoutedEventArgs e)
        {
            // ConsGrupos refreshes the group list only after nuevoGrupo returns without throwing.
            Ejecutar(() => { vmConfiguracion.nuevoGrupo(); vmConfiguracion.ConsGrupos(); }, "Se guardó el grupo");
        }

        private void btnAgregarProducto_Click(object sender, RoutedEventArgs e)
        {
            Ejecutar(vmConfiguracion.agregarProductoAgrupo, "Se agregó el producto");
        }

        private void btnEliminarGrupo_Click(object sender, RoutedEventArgs e)
        {
            // CommandParameter must hold a boxed int; this cast runs before Ejecutar is called, so
            // a failure here gets no error notificacion.
            int idGrupo = (int)((Button)sender).CommandParameter;
            Ejecutar(() => vmConfiguracion.eliminarGrupo(idGrupo), "Se eliminó el grupo");
        }

        private void btnEliminarProducto_Click(object sender, RoutedEventArgs e)
        {
            string idProducto = (string)((Button)sender).CommandParameter;
            Ejecutar(() => vmConfiguracion.eliminarProducto(idProducto), "Se quitó el producto");
        }
    }
}
