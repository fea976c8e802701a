/*
 * Defines the inventory form rules, which are checked in order with the first failure shown.
 */
using FluentValidation;
using System;

namespace SistemaVentasWPF.ViewModel
{
    public class vmFormularioInventarioValidaciones : AbstractValidator<vmFormularioInventario>
    {
        public vmFormularioInventarioValidaciones()
        {            
            RuleFor(p => p.movimiento).NotEmpty().WithMessage("Indica movimiento a realizar");
            // Zero is allowed only when Gramaje is on. These two rules carry no custom message, so
            // FluentValidation's default text is shown.
            RuleFor(p => p.cantidad).GreaterThanOrEqualTo(0).When(d => d.Gramaje);
            RuleFor(p => p.cantidad).GreaterThan(0).When(d => !d.Gramaje);
            RuleFor(p => p.lote).NotEmpty().WithMessage("Selecciona o indica un lote").When(p => p.caducidades);
            RuleFor(p => p.fecha).NotEmpty().WithMessage("Selecciona una {PropertyName}").When(p => p.caducidades)
                .Must((_fecha) => _fecha >= DateTime.Now).When(p => p.caducidades).WithMessage("Indica una fecha valida");
            // costo must be nonzero and strictly below precio, so costo 10 with precio 10 fails.
            RuleFor(p => p.costo).NotEmpty().WithMessage("Indica el {PropertyName}").LessThan(p => p.precio).WithMessage("el costo no puede ser mayor o igual al precio");
        }
    }
}
