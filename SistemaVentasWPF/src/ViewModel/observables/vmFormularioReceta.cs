/*
 * Holds the recipe form's fields and revalidates the whole form after each change to nombre,
 * precio, codigo or descripcion. Each such change sets formularioOk to whether all rules pass, and
 * puts the first failing message, upper-cased, into mensajeError, or an empty string when valid.
 * idReceta is only stored and notified, without validation.
 */
using FluentValidation;
using FluentValidation.Results;
using System;

namespace SistemaVentasWPF.ViewModel.observables
{
    public class vmFormularioRecetaValidaciones : AbstractValidator<vmFormularioReceta> 
    {
        public vmFormularioRecetaValidaciones()
        {
            RuleFor(d => d.codigo).NotEmpty().WithMessage("Indique un código correcto");
            RuleFor(d => d.nombre).NotEmpty().WithMessage("Indica un nombre");
            RuleFor(d => d.descripcion).NotEmpty().WithMessage("Indica una descripción");
            // NotEmpty on a double fails only at its default, so a price of 0 is reported, while
            // any other value, negative included, passes.
            RuleFor(d => d.precio).NotEmpty().WithMessage("Indica un precio correcto");
        }
    }
    public class vmFormularioReceta : ObservableBase
    {
        private int _idReceta;

        public int idReceta
        {
            get { return _idReceta; }
            set { _idReceta = value; OnPropertyChanged("idReceta"); }
        }
        private string _nombre;

        public string nombre
        {
            get { return _nombre; }
            set { _nombre = value; OnPropertyChanged("nombre");validaciones(); }
        }

        private double _precio;

        public double precio
        {
            get { return _precio; }
            // The price is rounded to two decimals before it is stored and notified, so 12.3456
            // becomes 12.35 and the validator sees the rounded value.
            set {_precio = Math.Round(value,2);  OnPropertyChanged("precio"); validaciones(); }
        }

        private string _codigo;

        public string codigo
        {
            get { return _codigo; }
            set { _codigo = value; OnPropertyChanged("codigo"); validaciones(); }
        }

        private string _descripcion;

        public string descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; OnPropertyChanged("descripcion"); validaciones(); }
        }

        private void validaciones()
        {
            // Rules run in declaration order, so with every field blank the message shown is the
            // one for codigo, "INDIQUE UN CÓDIGO CORRECTO".
            vmFormularioRecetaValidaciones validar = new vmFormularioRecetaValidaciones();
            var res = validar.Validate(this);
            if (!res.IsValid)
            {
                formularioOk = false;
                foreach (ValidationFailure failure in res.Errors)
                {
                    mensajeError = failure.ErrorMessage.ToUpperInvariant();
                    return;
                }
            }
            else
            {
                formularioOk = true;
                mensajeError = "";
            }
        }
    }
}
