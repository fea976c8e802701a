/*
 * Fills the side menu with one instance of every screen, all built up front, and shows the
 * selected entry's screen in contenido. A Sincronizacion is started only when
 * Settings.Default.Sincronizar is true. Because the instances live in the list, switching back to
 * a screen shows the same object with the state it had.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// The main window after sign-in: a side menu of the screens, showing the chosen one. A shop
    /// that synchronises starts the five-minute sync here.
    /// </summary>
    public partial class Principal : Window
    {
        Sincronizacion sincronizacion;

        public Principal()
        {
            InitializeComponent();
            // With NombreUsuario "caja1" and NivelUsuario "2", the header reads "caja1 (2)".
            txtUsuario.Text = $"{Settings.Default.NombreUsuario} ({Settings.Default.NivelUsuario})";
            // All eight screens are constructed here, before any of them is shown.
            lstMenu.ItemsSource = new List<MenuLateralPrincipal>
            {
                new MenuLateralPrincipal { titulo = "Venta", icono = "Solid_CashRegister", Pantalla = new Venta() },
                new MenuLateralPrincipal { titulo = "Venta rápida", icono = "Solid_Bolt", Pantalla = new VentaRapida() },
                new MenuLateralPrincipal { titulo = "Productos", icono = "Solid_Box", Pantalla = new Productos() },
                new MenuLateralPrincipal { titulo = "Inventarios", icono = "Solid_Warehouse", Pantalla = new Inventarios() },
                new MenuLateralPrincipal { titulo = "Reportes", icono = "Solid_ChartBar", Pantalla = new Reportes() },
                new MenuLateralPrincipal { titulo = "Pagos", icono = "Solid_Donate", Pantalla = new Pagos() },
                new MenuLateralPrincipal { titulo = "Usuarios", icono = "Solid_Users", Pantalla = new Usuarios() },
                new MenuLateralPrincipal { titulo = "Configuración", icono = "Solid_Cogs", Pantalla = new Configuracion() },
            };
            lstMenu.SelectedIndex = 0;

            if (Settings.Default.Sincronizar)
            {
                // Kept only in this field; when Sincronizar is false the field stays null.
                sincronizacion = new Sincronizacion();
            }
        }

        private void lstMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With nothing selected, the cast gives null and the content area is emptied rather
            // than an exception being thrown.
            contenido.Content = (lstMenu.SelectedItem as MenuLateralPrincipal)?.Pantalla;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the main window ends the whole application, not just this window.
            Application.Current.Shutdown();
        }
    }
}
