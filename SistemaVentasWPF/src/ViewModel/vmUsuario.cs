/*
 * Edits a user record with validation as the user types. vmUsuarioValidator declares
 * FluentValidation rules for the name, login, password and profile. Every setter except Activo
 * stores its value, raises the change notice and then runs validaciones. validaciones checks the
 * whole object and puts the message of the first failing rule in mensajeError, or an empty string
 * when all rules pass.
 */
using FluentValidation;
using FluentValidation.Results;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.ViewModel
{
    public class vmUsuarioValidator : AbstractValidator<vmUsuario>
    {
        public vmUsuarioValidator()
        {
            // Rules run in declaration order, so name errors come first. A three-letter name such
            // as "Ana" yields "El nombre es muy corto" before any later field is checked.
            RuleFor(p => p.NomUsuario).NotEmpty().WithMessage("Indica un nombre").MinimumLength(4).WithMessage("El nombre es muy corto").MaximumLength(20).WithMessage("El nombre es muy largo");
            RuleFor(p => p.Usuario1).NotEmpty().WithMessage("Indica un nombre de usuario").MinimumLength(4).WithMessage("El nombre de usuario es muy corto");
            RuleFor(p => p.Contrasena).NotEmpty().WithMessage("Indica una contraseña").MinimumLength(4).WithMessage("La contraseña es muy corta");
            RuleFor(p => p.Perfil).NotEmpty().WithMessage("Indica un perfil");
        }
    }
    public  class vmUsuario : ObservableBase
    {
        private string nomUsuario;
        private string idUsuario;
        private string usuario1;
        private string perfil;
        private string contrasena;
        private string activo;

        public vmUsuario()
        {
           
        }
        /// <summary>
        /// Validates the whole object, not only the field just set. With a valid name and an empty
        /// login, the message is "Indica un nombre de usuario".
        /// </summary>
        private void validaciones()
        {
            vmUsuarioValidator validaciones = new vmUsuarioValidator();
            ValidationResult resultado = validaciones.Validate(this);
            if (!resultado.IsValid)
            {
                foreach (var error in resultado.Errors)
                {
                    // The break keeps only the first error, so at most one message is shown at a
                    // time.
                    mensajeError = error.ErrorMessage;
                    break;
                }
            }
            else
            {
                mensajeError = "";
            }
        }
        public string NomUsuario
        {
            get { return nomUsuario; }
            set { nomUsuario = value; OnPropertyChanged("NomUsuario"); validaciones(); }
        }
        public string IdUsuario
        {
            get { return idUsuario; }
            // Setting IdUsuario also runs validation, though no rule checks IdUsuario itself.
            set { idUsuario = value; OnPropertyChanged("IdUsuario"); validaciones(); }
        }
        public string Usuario1
        {
            get { return usuario1; }
            set { usuario1 = value; OnPropertyChanged("Usuario1"); validaciones(); }
        }
        public string Perfil
        {
            get { return perfil; }
            set { perfil = value; OnPropertyChanged("Perfil"); validaciones(); }
        }
        public string Contrasena
        {
            get { return contrasena; }
            set { contrasena = value; OnPropertyChanged("Contrasena"); validaciones(); }
        }
        public string Activo
        {
            get { return activo; }
            // Activo is the only setter that does not run validation.
            set { activo = value; OnPropertyChanged("Activo"); }
        }

    }
}
