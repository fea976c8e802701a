/*
 * Records cash deposits and withdrawals for the current till through CajasApplication. A user
 * whose level is not Administrador must first pass an Autorizacion dialog. IngresoEfectivo then
 * collects the amount. If accepted, the movement is stored with the till and user from settings
 * and a notification confirms it. Any exception, including an amount that fails to parse, becomes
 * an error notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.cNegocio.SistemaVentas.helpers;

namespace SistemaVentasWPF.View.Modal
{
    public partial class IngresoRetiroCaja : UserControl
    {
        private CajasApplication cajasApplication = new CajasApplication();

        public IngresoRetiroCaja()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the last notification shown by either handler.
        /// </summary>
        notificacion notificacion;
        private void btnIngreso_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Verificamos si somos administrador
                bool autorizado  = true;
                if(Properties.Settings.Default.NivelUsuario  != "Administrador")
                {
                    // Starts as denied, so only an explicit approval from the dialog lets the
                    // deposit go ahead.
                    autorizado = false;
                    Autorizacion au = new Autorizacion("realizar un ingreso de caja");
                    au.ShowDialog();
                    autorizado = au.Autorizado;

                }

                if (autorizado)
                {
                    IngresoEfectivo modal = new IngresoEfectivo(1);
                    modal.ShowDialog();
                    // Only an accepted dialog is recorded; cancelling with Enter stores nothing.
                    if (modal.DialogResult.Value)
                    {
                        // double.Parse follows the current culture. Text it cannot read jumps to
                        // the catch block with nothing stored.
                        cajasApplication.registarMovimientoCaja(Properties.Settings.Default.idCaja, Properties.Settings.Default.IdUsuario, double.Parse(modal.txtEfectivo.Text), TiposMovimientosCaja.Ingreso);
                        notificacion = new notificacion("Correcto", "Ingreso se registró correctamente", "correcto");
                        notificacion.Show();
                    }
                }



                    
            }
            catch(Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error " + ex.Message, "error");
                notificacion.Show();
            }
            
        }

        
        private void btnRetiro_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Verificamos si somos administrador
                bool autorizado = true;
                if (Properties.Settings.Default.NivelUsuario != "Administrador")
                {
                    autorizado = false;
                    Autorizacion au = new Autorizacion("realizar un retiro de caja");
                    au.ShowDialog();
                    autorizado = au.Autorizado;

                }

                if (autorizado)
                {
                    IngresoEfectivo modal = new IngresoEfectivo(2);
                    modal.ShowDialog();
                    if (modal.DialogResult.Value)
                    {
                        // Withdrawals are stored as negative amounts: typing 150 records -150 with
                        // type Retiro, while deposits keep the sign as typed.
                        cajasApplication.registarMovimientoCaja(Properties.Settings.Default.idCaja, Properties.Settings.Default.IdUsuario, double.Parse(modal.txtEfectivo.Text) * -1, TiposMovimientosCaja.Retiro);
                        notificacion = new notificacion("Correcto", "Retiro se registró correctamente", "correcto");
                        notificacion.Show();
                    }
                }



               
            }
            catch (Exception ex)
            {
                // This is the same error path as deposits: nothing is recorded and the exception
                // text is shown.
                notificacion = new notificacion("Error", "Ocurrió un error " + ex.Message, "error");
                notificacion.Show();
            }
        }

    }
}
