/*
 * Defines the discount form rules; errors are listed in rule order, so the view model shows the
 * first one that fails.
 */
using FluentValidation;

namespace SistemaVentasWPF.ViewModel
{
    public class vmFormularioDescuentoValidaciones : AbstractValidator<vmFormularioDescuento>
    {
        public vmFormularioDescuentoValidaciones()
        {
            // Product and group are alternatives: only the one that matches UsaGrupos is required.
            RuleFor(d => d.idProducto).NotEmpty().WithMessage("Indica un producto").When(d => !d.UsaGrupos);
            RuleFor(d => d.Grupo).NotEmpty().WithMessage("Indica un grupo").When(d => d.UsaGrupos);
            RuleFor(d => d.tipoDescuento).NotEmpty().WithMessage("Indica un tipo de descuento");
            RuleFor(d => d.descuento).NotEmpty().WithMessage("Indica el monto del descuento");
            // piezas must be nonzero only for discount types 2 and 3, the same values that set
            // porPiezas.
            RuleFor(d => d.piezas).NotEmpty().WithMessage("Indica las piezas para aplicar descuento").When(d => d.tipoDescuento == 2 || d.tipoDescuento == 3);
            RuleFor(d => d.fechaInicio).NotEmpty().WithMessage("Indica el inicio de la promoción");
            RuleFor(d => d.fechaFin).NotEmpty().WithMessage("Indica el fin de la promoción");
            // The comparison is strict, so equal start and end values also fail.
            RuleFor(d => d).Must(d => d.fechaInicio < d.fechaFin).WithMessage("Fecha inicio no puede ser mayor a fecha fin");
        }
    }
}
