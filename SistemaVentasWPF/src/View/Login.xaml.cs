/*
 * Handles the login window, which runs the startup work and then signs a user in against the local
 * business record. The constructor applies the theme. On the main register (cajaPrincipal), it
 * also checks the SQL installation, runs migrations, refreshes the license data, makes backups,
 * and copies the stored configuration into Settings. Window_Loaded shows the version and offers
 * updates, closes duplicate instances and reports connectivity. btnIniciar_Click checks the
 * license, then runs iniciarSesion on a worker task; iniciarSesion writes the session into
 * Settings before Principal opens. Ctrl+Delete switches between main register and secondary
 * machine and restarts the application.
 */
using SistemaVentasWPF.cNegocio.Licencias;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.Licencias.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Login.xaml
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// One notification window field is reused by the constructor and Window_Loaded, each
        /// assigning a new instance before showing it.
        /// </summary>
        notificacion notificacion;

        [DllImport("user32.dll")]
        public static extern long ShowWindow(IntPtr hwnd, uint nCmdShow);
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);
        /// <summary>
        /// Set in Window_Loaded when another process with the same name exists, and read in
        /// Window_Closing to bring that other instance to the front.
        /// </summary>
        bool prev_instances;
        /// <summary>
        /// Each Login window creates its own set of service objects; none of them is shared with
        /// other windows here.
        /// </summary>
        Li_NegocioApplication li_negocioApplication = new Li_NegocioApplication();
        UsuarioApplication usuarioApplication = new UsuarioApplication();
        NegocioApplication negocioApplication = new NegocioApplication();
        RespaldoApplication respaldoApplication = new RespaldoApplication();

        validacionesRed validacionesRed = new validacionesRed();
        FtpServices FtpServices = new FtpServices();
        RegistroLogs RegistroLogs = new RegistroLogs();
        MigracionApplication migracion = new MigracionApplication();
        InstalacionSQL InstalacionSQL = new InstalacionSQL();

        public Login()
        {

            InitializeComponent();
            ResourceDictionary d_tema = new ResourceDictionary();
            // The theme file name is built from the saved setting, so a value X loads
            // Estilos/Tema_X.xaml from this assembly.
            d_tema.Source = new System.Uri("pack://application:,,,/SistemaVentasWPF;component/Estilos/Tema_" + Settings.Default.Tema + ".xaml");
            // Clearing first leaves only one theme dictionary merged, so the resources of a
            // previous theme cannot override the new one.
            App.Current.Resources.MergedDictionaries.Clear();
            App.Current.Resources.MergedDictionaries.Add(d_tema);

            try
            {
                // Installation checks, migrations, license refresh and backups run only on the
                // main register; a secondary machine skips straight to loading the configuration.
                if (Settings.Default.cajaPrincipal)
                {
                    //sql server
                    InstalacionSQL.ValidarInstalacion();
                    // Old local backups are pruned before migrations run and before a new backup
                    // is generated further down.
                    FtpServices.borrarRespaldosViejosLocales(4);
                    //Migraciones
                    migracion.EjecutarMigraciones();

                    //BDAnterior
                    using (SistemaVentasContext send = new SistemaVentasContext())
                    {
                        var negocio = send.Negocios.FirstOrDefault();
                        // An empty Negocios table means no business is registered in this
                        // database, so the user is offered an import from the previous version's
                        // database.
                        if (negocio == null)
                        {
                            if (migracion.ValidarExistaVersionAnterior())
                            {
                                if(MessageBox.Show("¿Se encontró una versión anterior, desea migrar los datos a la nueva versión?", "Versión encontrada", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                {
                                    migracion.MigrarDesdeBDAnterior();
                                    // The row is read again after migrating because the earlier
                                    // query returned null and the license lookup below needs it.
                                    negocio = send.Negocios.FirstOrDefault();
                                    MessageBox.Show("Ya puedes iniciar sesión");
                                } else
                                {
                                    // Declining the migration, or having no earlier version,
                                    // throws to the catch below. This skips the rest of the block,
                                    // including the configuration loading.
                                    throw new Exception("No existe negocio registrado");
                                }      
                            } else
                            {
                                throw new Exception("No existe negocio registrado");
                            }
                        }
                        // The license number stored locally is used to fetch the business details;
                        // when nothing is returned, the local row is left as it was.
                        var negocio_obtenido = li_negocioApplication.detalleNegocio(negocio.Licencia);
                        if (negocio_obtenido != null)
                        {
                            // The local row keeps its Id, installation date, license and start
                            // date, while name, license type, closing date, status, machine count,
                            // online id and sync flag come from the fetched record.
                            Domain.SistemaVentas.EF.Negocio u_negocio =
                                new Domain.SistemaVentas.EF.Negocio
                                {
                                    Id = negocio.Id,
                                    Nombre = negocio_obtenido.Nombre,
                                    FechaInstalacion = negocio.FechaInstalacion,
                                    Licencia = negocio.Licencia,
                                    TipoLicencia = negocio_obtenido.TipoLicencia,
                                    FechaInicio = negocio.FechaInicio,
                                    FechaCierre = negocio_obtenido.FechaCierre,
                                    Estatus = negocio_obtenido.Estatus,
                                    Equipos = negocio_obtenido.Equipos,
                                    IdNegocioOnline = negocio_obtenido.IdNegocio,
                                    Sincronizar = negocio_obtenido.Sincronizar
                                };
                            negocioApplication.actualizarNegocio(u_negocio);
                        }
                    }

                    //Respaldos locales
                    respaldoApplication.generarRespaldo();
                    // The newest local backup goes to the cloud, which keeps the newest three; off
                    // the UI thread, since each call may wait up to 300 s.
                    Task.Run(() =>
                    {
                        FtpServices.respaldarNube();
                        FtpServices.BorrarRespaldosViejosNube();
                    });
                }

                // The configuration is loaded on every machine, main or secondary, and its values
                // are copied into user settings for the rest of the application.
                var config = new ConfiguracionApplication();
                var configuracion = config.ObtenerConfiguracion();

                if(configuracion != null)
                {
                    EncabezadoViewModel encabezado = JsonConvert.DeserializeObject<EncabezadoViewModel>(configuracion.Encabezado);
                    EncabezadoViewModel pieDePagina = JsonConvert.DeserializeObject<EncabezadoViewModel>(configuracion.PieDePagina);


                    // The object is serialized back to JSON and split on commas, and braces are
                    // removed. {"A":"x","B":"y"} becomes "A":"x" and "B":"y", with quotes kept; a
                    // comma inside a value also splits it.
                    string[] encabezadoImpresion = JsonConvert.SerializeObject(encabezado).Split(',');
                    for(int i = 0; i < encabezadoImpresion.Count(); i++)
                    {
                        encabezadoImpresion[i] = encabezadoImpresion[i].Replace("{", string.Empty);
                        encabezadoImpresion[i] = encabezadoImpresion[i].Replace("}", string.Empty);
                    }

                    string[] pieDePaginaImpresion = JsonConvert.SerializeObject(pieDePagina).Split(',');
                    for (int i = 0; i < pieDePaginaImpresion.Count(); i++)
                    {
                        pieDePaginaImpresion[i] = pieDePaginaImpresion[i].Replace("{", string.Empty);
                        pieDePaginaImpresion[i] = pieDePaginaImpresion[i].Replace("}", string.Empty);
                    }
                    // The collections are cleared before adding, so the new lines replace the old
                    // ones instead of being appended on every start.
                    Settings.Default.Encabezado.Clear();
                    Settings.Default.Encabezado.AddRange(encabezadoImpresion);
                    Settings.Default.PiedePagina.Clear();
                    Settings.Default.PiedePagina.AddRange(pieDePaginaImpresion);
                    Settings.Default.NumeroMesas = configuracion.NumeroMesas;
                    // The printer size is kept as text in settings.
                    Settings.Default.TamanioImp = configuracion.TamanioImpresora.ToString();
                    Settings.Default.TicketVenta = configuracion.ImprimirTicket;
                    Settings.Default.ImprimirCopia = configuracion.ImprimirCopia;
                    Settings.Default.Comision = configuracion.Comision;
                    Settings.Default.UsaComision = configuracion.UsaComision;
                    Settings.Default.DescuentoApertura = configuracion.DescuentoApertura;
                    Settings.Default.MontoDescuentoApertura = configuracion.MontoDescuentoApertura;
                    Settings.Default.AperturaCajon = configuracion.AperturaCajon;
                    Settings.Default.PorcentajeValorPuntos = configuracion.PorcentajeValorPuntos;

                    Settings.Default.UsarBascula = configuracion.UsarBascula;
                    Settings.Default.Com = configuracion.COM;
                    Settings.Default.BauRate = configuracion.BauRate;
                    // Settings are saved only when a configuration row exists; otherwise the
                    // previously saved values stay in use.
                    Settings.Default.Save();
                }


            }
            catch (Exception ex)
            {
                // Any startup failure is shown as a notification and logged, and the window stays
                // open so the user can still see the login form.
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
                RegistroLogs.guardarLoginLog(ex.Message);
            }


            txtUsuario.Focus();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, so other buttons are ignored here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void btnMinimizar_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnMaximizar_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private async void btnIniciar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checks run in order: a missing business opens license registration, an
                // inactive status fails, and license types 1 and 2 fail once their closing date
                // has been reached.
                var negocio = negocioApplication.GetNegocio();

                if (negocio == null)
                {
                    MessageBox.Show("No cuenta con licencia activa");
                    new RegistrarLicencia().ShowDialog();
                    return;
                }

                if (negocio.Estatus == false)
                {
                    throw new Exception("No cuenta con licencia activa");
                }

                if (negocio.TipoLicencia == 1 || negocio.TipoLicencia == 2)
                {
                    // The comparison includes equality, so a closing date equal to now already
                    // counts as expired.
                    if (negocio.FechaCierre <= DateTime.Now)
                    {
                        throw new Exception("No cuenta con licencia activa");
                    }
                }

                // The text is read on the UI thread before the task starts, because the worker
                // cannot touch WPF controls.
                var user = txtUsuario.Text;
                var pass = txtPassword.Password;

                Task<bool> tarea = new Task<bool>(() =>
                {
                    return iniciarSesion(negocio,user,pass);
                });
                tarea.Start();
                txtCargando.Text = "Cargando...";
                // A false result means no matching user; an exception thrown inside iniciarSesion
                // also surfaces here through the await and reaches the catch.
                if (await tarea == false)
                {
                    txtCargando.Text = "";
                    throw new Exception("Usuario o contraseña incorrectos");
                }

                // The machine-count check runs after the session has been written to Settings, so
                // a secondary machine without a multi-register license fails only after the user
                // data is saved.
                if (!Settings.Default.cajaPrincipal)
                {
                    if (negocio.Equipos < 2)
                    {
                        throw new Exception("Es necesario tener licencia multicaja para usar más de un equipo");
                    }    
                }

                Principal p = new Principal();                
                p.Show();
                // The login window is hidden rather than closed, so it stays alive while Principal
                // is shown.
                Visibility = Visibility.Hidden;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtUsuario_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Calling the async handler directly returns at its first await, and the rest of
                // the login continues later on the UI thread.
                btnIniciar_Click(sender,new RoutedEventArgs());
            }
        }

        private void txtUsuario_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Enter)
            {
                txtPassword.Focus();
            }
        }

        /// <summary>
        /// This runs on a worker task from btnIniciar_Click. When a user is found, it stores the
        /// user and business data in Settings, which later windows read.
        /// </summary>
        public Boolean iniciarSesion(Domain.SistemaVentas.EF.Negocio negocio, string us, string pass)
        {
            Domain.SistemaVentas.EF.Usuario? usuario = usuarioApplication.IniciarSesion(us, pass);
            if (usuario != null)
            {
                Settings.Default.NombreUsuario = usuario.Usuario1;
                Settings.Default.NivelUsuario = usuario.Perfil;
                Settings.Default.IdUsuario = usuario.IdUsuario;
                Settings.Default.NombreNegocio = negocio.Nombre;
                // Sincronizar and IdNegocioOnline must have values; reading .Value on a null one
                // throws, and the exception reaches btnIniciar_Click through the awaited task.
                Settings.Default.Sincronizar = negocio.Sincronizar.Value;
                Settings.Default.IdNegocioOnline = negocio.IdNegocioOnline.Value;

                Settings.Default.Save();
                return true;
            }
            else
            {
                return false;
            }
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {

            try
            {
                var negocio = negocioApplication.GetNegocio();

                // The version is read before the license check, so it is shown even when that
                // check then throws.
                var version = await Versionamiento.ObtenerVersion();
                txtVersion.Text = "Versión: " + version;

                // Only license type 3 is checked here, and only when the closing date is strictly
                // in the past. Its exception skips the update offer and is only logged.
                if (negocio.FechaCierre < DateTime.Now)
                {
                    if(negocio.TipoLicencia == 3)
                    {
                        notificacion = new notificacion("Error", "Necesitas renovar tu licencia", "info");
                        notificacion.Show();
                        throw new Exception("Necesitas renovar tu licencia");
                    }
                }

                var estatus = negocio.Estatus;

                // An update is offered only when the business status is active and a newer version
                // than the one read above is reported.
                if (estatus && Versionamiento.NuevaVersionDisponible(version) )
                {                    
                    var resultado = MessageBox.Show("¿Desea descargar la actualización?", "Nueva versión disponible", MessageBoxButton.YesNo);

                    if (resultado == MessageBoxResult.Yes)
                    {
                        // The download runs on a worker task, and the application shuts down once it
                        // has ended and the updater has been started.
                        Task t = new Task(delegate 
                        {
                            FtpServices.DescargaActualizacion(version);
                        });
                        t.Start();
                        await t;
                        // The application shuts down only after the download task has finished.
                        Application.Current.Shutdown();

                    }
                }

            }
            catch(Exception ex)
            {
                // Errors here are logged only, so the duplicate-instance and connectivity checks
                // below still run.
                RegistroLogs.guardarLoginLog(ex.Message);
            }

            // A count above one means another copy is running, so this window closes.
            // Window_Closing then uses prev_instances to bring the other copy to the front.
            if (System.Diagnostics.Process.GetProcessesByName("SistemaVentasWPF").Length > 1)
            {
                prev_instances = true;
                Close();
            }
            if (!validacionesRed.validarConexionInternet())
            {

                notificacion = new notificacion("Aviso", "No hay conexión a internet", "info");
                
            }
            else
            {

                notificacion = new notificacion("Correcto", "Está trabajando con conexión a internet", "correcto");

            }

            notificacion.Show();
            txtUsuario.Focus();

            
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (prev_instances)
            {
                var cur_proc = System.Diagnostics.Process.GetCurrentProcess();
                // The other instance is any process with the same name whose Id differs from the
                // current one.
                var prev_proc = System.Diagnostics.Process.GetProcessesByName("SistemaVentasWPF").Where(it => it.Id != cur_proc.Id).First();
                var prev_proc_handle = prev_proc.MainWindowHandle;
                // The value 1 passed to ShowWindow is SW_SHOWNORMAL, which restores the window if
                // it is minimized before it is brought to the foreground.
                ShowWindow(prev_proc_handle, 1);
                SetForegroundWindow(prev_proc_handle);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Delete opens a dialog prefilled with the saved server address, used to switch
            // this machine between main register and secondary machine.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Delete)
            {
                var modal = new ModalGenerico("Indica la ip del servidor", true, "Conectar con servidor",250,150,Settings.Default.ipservidor);
                modal.ShowDialog();
                if (modal.DialogResult.Value)
                {
                    // Any non-empty address other than localhost makes this a secondary machine.
                    // An empty value or localhost makes it the main register pointing at
                    // localhost.
                    if (modal._ValorString != "localhost" && System.String.IsNullOrEmpty(modal._ValorString) == false)
                    {
                        Settings.Default.cajaPrincipal = false;
                        
                        Settings.Default.ipservidor = modal._ValorString;
                        Settings.Default.Save();
                    } else
                    {
                        Settings.Default.cajaPrincipal = true;
                        Settings.Default.ipservidor = "localhost";
                        Settings.Default.Save();
                    }

                    // The WinForms restart starts a new process before the current one shuts down,
                    // so the new settings take effect from the constructor onward.
                    System.Windows.Forms.Application.Restart();
                    System.Windows.Application.Current.Shutdown();
                }
            }
        }
    }
}
