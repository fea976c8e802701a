/*
 * A report control lists cash registers and lets the user view movements, add or withdraw cash,
 * close a register, or print a cut. `vmCajas` is created on Loaded and holds the register list.
 * Every handler relies on it, and each row button passes its register id as a boxed long. Deposits
 * and withdrawals take an amount from an `IngresoEfectivo` dialog and are recorded through
 * `CajasApplication`. After each successful change, the view model reloads.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas.helpers;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Threading.Tasks;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.ViewModel.ReportesControles;
using SistemaVentasWPF.View.Modal;

namespace SistemaVentasWPF.View.ReportesControles
{
    /// <summary>
    /// Lógica de interacción para Cajas.xaml
    /// </summary>
    public partial class Cajas : UserControl
    {
        /// <summary>
        /// Assigned in `UserControl_Loaded`, not in the constructor, so the button handlers depend
        /// on Loaded having run first.
        /// </summary>
        private vmCajas _vmCajas;
        CajasApplication cajasApplication = new CajasApplication();
        notificacion notificacion;
        public Cajas()
        {
            InitializeComponent();
        }
        private void cmbUsuarios_GotFocus(object sender, RoutedEventArgs e)
        {
            cmbUsuarios.IsDropDownOpen = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _vmCajas = new vmCajas();
            DataContext = _vmCajas;
            // The first load runs on a started Task so opening the tab doesn't wait on it. The
            // refresh button and the post-change reloads instead call `CargarDatos` on the UI
            // thread.
            Task actualizar = new Task(() =>
            {
                _vmCajas.CargarDatos();
            });
            actualizar.Start();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _vmCajas.CargarDatos();
        }

        private void btnMostar_Click(object sender, RoutedEventArgs e)
        {
            // The parameter must be a boxed long; this unboxing sits outside any try block.
            long id = (long)((Button)sender).CommandParameter;
            // `ShowDialog` blocks until the movements window is closed.
            new mMovimientosCaja(_vmCajas.ConsultarMovimientos(id)).ShowDialog();
        }

        private void btnIngresar_Click(object sender, RoutedEventArgs e)
        {
            long id = (long)((Button)sender).CommandParameter;
            try
            {
                IngresoEfectivo modal = new IngresoEfectivo(1);
                modal.ShowDialog();
                // The amount is used only when the dialog ends with `DialogResult` true. A text
                // that `double.Parse` rejects goes to the catch block.
                if ((bool)modal.DialogResult)
                {
                    // The long id is narrowed to int for the application call.
                    cajasApplication.registarMovimientoCaja((int)id, Properties.Settings.Default.IdUsuario, double.Parse(modal.txtEfectivo.Text), TiposMovimientosCaja.Ingreso);
                    notificacion = new notificacion("Correcto", "Ingreso se registró correctamente", "correcto");
                    notificacion.Show();
                    _vmCajas.CargarDatos();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error " + ex.Message, "error");
                notificacion.Show();
            }
        }

        private void btnRetirar_Click(object sender, RoutedEventArgs e)
        {
            long id = (long)((Button)sender).CommandParameter;
            try
            {
                IngresoEfectivo modal = new IngresoEfectivo(2);
                modal.ShowDialog();
                if ((bool)modal.DialogResult)
                {
                    // The entered amount is negated before recording, so entering 150 stores a
                    // movement of -150 of type `Retiro`.
                    cajasApplication.registarMovimientoCaja((int)id, Properties.Settings.Default.IdUsuario, (double.Parse(modal.txtEfectivo.Text) * (-1)), TiposMovimientosCaja.Retiro);
                    notificacion = new notificacion("Correcto", "Retiro se registró correctamente", "correcto");
                    notificacion.Show();
                    _vmCajas.CargarDatos();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error " + ex.Message, "error");
                notificacion.Show();
            }
        }

        private void btnCerrarCaja_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                long idCaja = (long)((Button)sender).CommandParameter;
                // Closing is refused while cash is above zero; for example 0.50 blocks it, while
                // exactly 0 continues to the close call.
                var caja = _vmCajas.Cajas.Find(c => c.IdCaja == idCaja);
                if (caja.Efectivo > 0)
                {
                    notificacion = new notificacion("Advertencia", "La caja debe estar en $0 para realizar el cierre", "info");
                    notificacion.Show();
                    return;
                }
                // The close is recorded as a `Cierre` movement with amount 0.
                cajasApplication.cerrarCaja((int)idCaja, Properties.Settings.Default.IdUsuario, 0, TiposMovimientosCaja.Cierre);
                // If the closed register is the one saved in user settings, that setting is reset
                // to 0 and persisted so the app no longer treats it as open.
                if ((int)idCaja == Properties.Settings.Default.idCaja)
                {
                    Properties.Settings.Default.idCaja = 0;
                    Properties.Settings.Default.Save();
                }
                notificacion = new notificacion("Correcto", "Se cerró correctamente", "correcto");
                notificacion.Show();
                _vmCajas.CargarDatos();
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error al cerrar la caja " + ex.Message, "error");
                notificacion.Show();
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            long id = (long)((Button)sender).CommandParameter;
            // Printing the cut is delegated entirely to the view model, by register id.
            _vmCajas.ImprimirCorte(id);
        }
    }
}
