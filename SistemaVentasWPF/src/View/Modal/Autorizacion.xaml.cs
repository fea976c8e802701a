/*
 * Runs a modal authorization window that succeeds either when an administrator signs in locally or
 * when a remote answer arrives through a SignalR hub. When the window loads, it starts the hub
 * connection, joins the business group and picks the first synced user whose email contains "@".
 * It then optionally sends an email and broadcasts a request naming the action. A handler for
 * "Autorizacion" is then registered: "SI" sets Autorizado and DialogResult true, and any other
 * answer sets them false. Closing the window by any path unregisters that handler.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.cNegocio.SistemaVentasSync;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SistemaVentasWPF.View;
using SistemaVentasWPF.cNegocio.Servicios;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para Autorizacion.xaml
    /// </summary>
    public partial class Autorizacion : Window
    {
        UsuarioApplication usuarioApplication = new UsuarioApplication();
        UsuariosSyncApplication usuariosSyncApplication = new UsuariosSyncApplication();
        /// <summary>
        /// Becomes true through an administrator login or a "SI" hub reply. Any other reply sets it
        /// false, and it keeps its default false otherwise.
        /// </summary>
        public bool Autorizado;
        private HubConnection connection;
        string BASE_URL = "https://servidor-central.example/";
        /// <summary>
        /// Inserted at the end of the request text "... solicita {_Accion}", so the empty default
        /// leaves the message ending in "solicita ".
        /// </summary>
        string _Accion = "";

        public Autorizacion(string accion = "")
        {
            _Accion = accion;
            InitializeComponent();
            connection = new HubConnectionBuilder()
                .WithUrl(BASE_URL + "notificacioneshub")
                .WithAutomaticReconnect()
                .Build();
            // Random.Next(0, 5) yields 0 to 4, so the restart waits 0, 1, 2, 3 or 4 seconds after
            // the connection closes.
            connection.Closed += async (error) =>
            {
                await Task.Delay(new Random().Next(0, 5) * 1000);
                await connection.StartAsync();
            };
            // Connecting waits until the window is loaded rather than happening in the
            // constructor.
            Loaded += Autorizacion_Loaded;
        }

        private void btnIniciar_Click(object sender, RoutedEventArgs e)
        {
            iniciarSesion();
        }

        public void iniciarSesion()
        {
            // A null result is treated as wrong credentials. A non-null user still needs the
            // administrator profile.
            var usuario = usuarioApplication.IniciarSesion(txtUsuario.Text, txtPassword.Password);

            if (usuario != null)
            {
                // Only the exact, case-sensitive profile text "Administrador" authorizes.
                if (usuario.Perfil == "Administrador")
                {
                    Autorizado = true;
                    // Assigning DialogResult closes the modal window, so no explicit Close is
                    // needed on this path.
                    DialogResult = true;
                }
                else
                {
                    // The alert is non-modal and this window stays open, so another user can be
                    // tried.
                    notificacion alerta = new notificacion("No autorizado", "Este usuario no cuenta con los permisos", "error");
                    alerta.Show();
                }
            }
            else
            {
                MessageBox.Show("Usuario o contraseña incorrectos");
            }
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter in the password box follows the same path as clicking the button.
                btnIniciar_Click(sender, new RoutedEventArgs());
            }
        }

        private void txtUsuario_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                txtPassword.Focus();
            }
        }

        private void Autorizacion_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Conectar is async void and handles its own failures, so this call returns at its
                // first await without waiting for the connection.
                Conectar();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al configurar SignalR: " + ex.Message);
                DialogResult = false;
                Close();
            }
        }

        public async void Conectar()
        {
            try
            {
                // Iniciar la conexión
                await connection.StartAsync();

                // Unirse al grupo del negocio
                await connection.InvokeAsync("Agregar_A_Grupo", Properties.Settings.Default.NombreNegocio);

                int idNegocio = Properties.Settings.Default.IdNegocioOnline;
                // If no user of the online business has an "@" in Correo, the email and name stay
                // empty strings and are sent that way.
                Usuario usuarioNotificacion = usuariosSyncApplication.Usuarios(idNegocio).Where(d => d.Correo.Contains("@")).FirstOrDefault();
                string correo = "";
                string nombreUsuarioNotificacion = "";
                if (usuarioNotificacion != null)
                {
                    correo = usuarioNotificacion.Correo;
                    nombreUsuarioNotificacion = usuarioNotificacion.Nombre;
                }

                // Email is only sent when the Sincronizar setting is on, while the hub
                // notification below goes out either way.
                if (Properties.Settings.Default.Sincronizar)
                {
                    SincronizacionSyncSistemaVentas sincroSyncSistemaVentas = new SincronizacionSyncSistemaVentas();
                    sincroSyncSistemaVentas.EnviarCorreo(Properties.Settings.Default.NombreNegocio, $"{Properties.Settings.Default.NombreUsuario} de {Properties.Settings.Default.NombreNegocio} solicita {_Accion}", correo, nombreUsuarioNotificacion);
                }

                // Enviar mensaje a grupo
                await connection.InvokeAsync("SendNotification", Properties.Settings.Default.NombreNegocio, Properties.Settings.Default.NombreUsuario, $"{Properties.Settings.Default.NombreUsuario} de {Properties.Settings.Default.NombreNegocio} solicita {_Accion}", correo, nombreUsuarioNotificacion);
            }
            catch (Exception)
            {
                // Only a connection that could not start is tried again, a few seconds later and
                // while the window is open; that call registers the answer handler.
                if (connection.State == HubConnectionState.Disconnected)
                {
                    await Task.Delay(5000);
                    if (IsVisible)
                    {
                        Conectar();
                    }
                    return;
                }
            }

            // Besides the success path, this is also reached when the try block fails while the
            // connection is not Disconnected. For example, a failed InvokeAsync on a started
            // connection still registers the handler.
            connection.On<string>("Autorizacion", (respuesta) =>
            {
                // Hub callbacks do not run on the UI thread, and DialogResult and Close must be
                // set there.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Any reply other than exactly "SI", including null, counts as a denial.
                    if (respuesta == "SI")
                    {
                        // Unregistering first stops a second reply from acting on a window that is
                        // already closing.
                        connection.Remove("Autorizacion");
                        Autorizado = true;
                        DialogResult = true;
                        Close();
                    }
                    else
                    {
                        connection.Remove("Autorizacion");
                        Autorizado = false;
                        DialogResult = false;
                        Close();
                    }
                });

            });
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path, including an administrator login, so replies arriving
            // later no longer reach this window.
            connection.Remove("Autorizacion");
        }
    }
}
