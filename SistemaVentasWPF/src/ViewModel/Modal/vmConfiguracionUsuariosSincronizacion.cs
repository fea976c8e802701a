/*
 * Backs a form that creates and deletes sync users for the business whose id is read from
 * Settings.Default.IdNegocioOnline, and lists that business's users. Each setter of Correo,
 * Contrasena and Nombre validates the whole object and puts the first failure message into
 * mensajeError, or an empty string when every rule passes. RegistrarUsuario and EliminarUsuario
 * each call the UsuariosSyncApplication service, log any exception message, reload Usuarios
 * through CargarUsuarios and then show a notification window with the outcome.
 */
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentasSync;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Properties;

namespace SistemaVentasWPF.ViewModel.Modal
{
    /// <summary>
    /// Rules are checked in declaration order, so a Correo failure is reported before a Contrasena
    /// one, and a Contrasena failure before a Nombre one. Correo has two separate rules: non-empty
    /// with at least 4 characters, and a valid email format.
    /// </summary>
    public class vmConfiguracionUsuariosSincronizacionValidator : AbstractValidator<vmConfiguracionUsuariosSincronizacion>
    {
        public vmConfiguracionUsuariosSincronizacionValidator()
        {
            RuleFor(p => p.Correo).NotEmpty().WithMessage("Indica un Correo").MinimumLength(4).WithMessage("El correo es muy corto");
            RuleFor(p => p.Correo).EmailAddress().WithMessage("Indica un correo válido");
            RuleFor(p => p.Contrasena).NotEmpty().WithMessage("Indica una contraseña").MinimumLength(8).WithMessage("La contraseña es muy corta");
            RuleFor(p => p.Nombre).NotEmpty().WithMessage("Indica un nombre").MinimumLength(4).WithMessage("El nombre es muy corto");

        }
    }

    public class vmConfiguracionUsuariosSincronizacion:ObservableBase
    {
        private readonly UsuariosSyncApplication usuariosSyncApplication = new UsuariosSyncApplication();
        private RegistroLogs registroLogs = new RegistroLogs();
        Auxiliares auxiliares = new Auxiliares();
        /// <summary>
        /// Replaced on every register or delete call; the try and catch branches each assign a new
        /// window before Show runs.
        /// </summary>
        private notificacion notificacion;
        private List<Usuario> _usuarios;

        public List<Usuario> Usuarios
        {
            get { return _usuarios; }
            set { _usuarios = value; OnPropertyChanged("Usuarios"); }
        }
        private string _correo;

        public string Correo
        {
            get { return _correo; }
            set { _correo = value; OnPropertyChanged("Correo"); validaciones(); }
        }

        private string _contrasena;

        public string Contrasena
        {
            get { return _contrasena; }
            set { _contrasena = value; OnPropertyChanged("Contrasena"); validaciones(); }
        }

        private string _nombre;

        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; OnPropertyChanged("Nombre"); validaciones(); }
        }

        /// <summary>
        /// Queries by the business id in settings and assigns through the Usuarios setter, so a
        /// change notification goes out and the bound list is replaced.
        /// </summary>
        public void CargarUsuarios()
        {
            int ididNegocioOnline = Settings.Default.IdNegocioOnline;
            Usuarios = usuariosSyncApplication.Usuarios(ididNegocioOnline);
        }
        /// <summary>
        /// The password goes through Auxiliares.Encriptar before the Usuario is built, so the plain
        /// text in Contrasena is not what reaches NuevoUsuario. The list is reloaded after both
        /// success and failure, and the notification appears only after that reload returns.
        /// </summary>
        public void RegistrarUsuario()
        {
            Usuario usuario = new Usuario()
            {
                Contrasena = auxiliares.Encriptar(Contrasena),
                Correo = Correo,
                Nombre = Nombre,
                FechaCreacion = DateTime.Now,
                TipoUsuario = 1
            };
            try
            {
                usuariosSyncApplication.NuevoUsuario(usuario, Settings.Default.IdNegocioOnline);
                notificacion = new notificacion("Correcto", "Se creó correctamente", "correcto");
            }
            catch (Exception e)
            {
                registroLogs.guardarGeneralesLog(e.Message);
                notificacion = new notificacion("Error", "Ocurrió un error, reportalo a tu proveedor del sistema", "error");
            }
            CargarUsuarios();
            notificacion.Show();
        }
        
        /// <summary>
        /// Same sequence as RegistrarUsuario: the id is forwarded as given, a failure is logged by
        /// its message only, and the list is reloaded before the notification shows.
        /// </summary>
        public void EliminarUsuario(int idUsuario)
        {
            try
            {
                usuariosSyncApplication.EliminarUsuario(idUsuario);
                notificacion = new notificacion("Correcto", "Se eliminó correctamente", "correcto");
            }
            catch (Exception e)
            {
                registroLogs.guardarGeneralesLog(e.Message);
                notificacion = new notificacion("Error", "Ocurrió un error, reportalo a tu proveedor del sistema", "error");
            }
            CargarUsuarios();
            notificacion.Show();
        }
        /// <summary>
        /// A new validator runs over the whole object, so editing one field can surface another
        /// field's message: typing only Nombre while Correo is still empty yields "Indica un
        /// Correo". The loop returns on its first pass, leaving just the first failure in
        /// mensajeError.
        /// </summary>
        private void validaciones()
        {
            vmConfiguracionUsuariosSincronizacionValidator validar = new vmConfiguracionUsuariosSincronizacionValidator();
            var res = validar.Validate(this);
            if (!res.IsValid)
            {
                foreach (ValidationFailure failure in res.Errors)
                {
                    mensajeError = failure.ErrorMessage;
                    return;
                }
            }
            else
            {
                mensajeError = "";
            }
        }
    }
}
