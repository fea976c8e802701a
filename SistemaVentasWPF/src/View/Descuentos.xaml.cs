/*
 * Shows discounts in a borderless window, filters them with a search box, and hosts a single or
 * group discount form in cFormulario. CargarDatos fills the data list, which is the source for
 * both the grid and the search filter. Deleting a discount, or unchecking either form toggle,
 * calls CargarDatos again. When a discount belongs to a group, deleting it asks whether to remove
 * the whole group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using FluentValidation.Results;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.cNegocio.SistemaVentas;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Descuentos.xaml
    /// </summary>
    public partial class Descuentos : Window
    {
        notificacion notificacion; Auxiliares auxiliares = new Auxiliares();
        DescuentosApplication descuentosApplication = new DescuentosApplication();
        GruposApplication gruposApplication = new GruposApplication();
        /// <summary>
        /// Holds the last full load. The search filters this list in memory, so it only changes
        /// when CargarDatos runs again.
        /// </summary>
        List<ConsDescuentos> data = new List<ConsDescuentos>();
        public Descuentos()
        {
            InitializeComponent();
            CargarDatos();
        }

        void CargarDatos()
        {
            data = descuentosApplication.consDescuentos();
            dtg.ItemsSource = data;
        }

        private void btnCerrarForm_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so the
            // check keeps other buttons from failing here.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void btnEliminar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = (Button)sender;
                // Each row's button carries the discount id as a boxed int in CommandParameter.
                var id = (int)btn.CommandParameter;
                var descuento = descuentosApplication.buscarDescuento_VM(id);
                // An IdGrupo of 0 is treated as having no group.
                if(descuento.IdGrupo != 0)
                {
                    var grupo = gruposApplication.consGrupo(descuento.IdGrupo);
                    // Yes deletes every discount with this IdGrupo, No deletes only this one, and
                    // Cancel returns without reloading or notifying.
                    var res = MessageBox.Show("¿Deseas eliminar todos los descuentos del grupo?", $"Este descuento está configurado con el grupo {grupo.Grupo1}", MessageBoxButton.YesNoCancel);
                    if( res == MessageBoxResult.Yes)
                    {
                        // The discounts are queried again instead of using data, so group members
                        // are found from the current store.
                        var grupos = descuentosApplication.consDescuentos().Where(d => d.IdGrupo == descuento.IdGrupo).ToList();
                        foreach(var obj in grupos)
                        {
                            descuentosApplication.eliminarDescuento(obj.ID);
                        }
                        notificacion = new notificacion("Listo", "Grupo se eliminó correctamente", "correcto");
                        notificacion.Show();
                    }
                    else if (res == MessageBoxResult.No)
                    {
                        descuentosApplication.eliminarDescuento(id);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    descuentosApplication.eliminarDescuento(id);
                }
                // On the Yes path this runs after the group notification, so two notifications
                // appear.
                notificacion = new notificacion("Listo", "Se eliminó correctamente", "correcto");
                notificacion.Show();
                CargarDatos();
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the deletions skips CargarDatos, so deletions
                // that already succeeded stay in the grid until the next reload.
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
            
        }

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            // Only the Administrador level stored in application settings may open the edit form.
            if (SistemaVentasWPF.Properties.Settings.Default.NivelUsuario != "Administrador")
            {
                notificacion = new notificacion("Aviso", "No cuentas con los permisos", "info");
                notificacion.Show();
                return;
            }

            btnnuevo.IsChecked = true;
            var btn = (Button)sender;
            var id = (int)btn.CommandParameter;
            var descuento = descuentosApplication.buscarDescuento_VM(id);

            cFormulario.Content = new FormularioDescuentos(descuento);
        }

        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking a toggle that was checked fires its Unchecked handler, which reloads the
            // grid.
            btnnuevo.IsChecked = false;
            btnnuevoGrupo.IsChecked = false;
        }

        private void txtBuscar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var texto = txtBuscar.Text;
            // Products match case-insensitively and codes by substring. For example, "12" matches
            // code 3120. Empty text shows everything.
            dtg.ItemsSource = data.FindAll(d => d.Producto.ToLower().Contains(texto.ToLower()) || d.Codigo.ToString().Contains(texto));
        }

        private void btnnuevo_Checked(object sender, RoutedEventArgs e)
        {
            cFormulario.Content = new FormularioDescuentos(false);
        }

        private void btnnuevoGrupo_Checked(object sender, RoutedEventArgs e)
        {
            // The group toggle passes true and the single toggle passes false.
            cFormulario.Content = new FormularioDescuentos(true);
        }

        private void btnnuevo_Unchecked(object sender, RoutedEventArgs e)
        {
            CargarDatos();
        }

        private void btnnuevoGrupo_Unchecked(object sender, RoutedEventArgs e)
        {
            CargarDatos();
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // PreviewKeyDown tunnels from the window first, so Escape closes the window even while
            // a child control has focus.
            switch (e.Key)
            {
                case System.Windows.Input.Key.Escape:
                    this.Close();
                    break;
            }
        }
    }
}
