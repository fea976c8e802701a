/*
 * Requires a nonzero cantidad and a non-blank idProducto on a recipe detail, each with its own
 * message.
 */
using FluentValidation;

namespace SistemaVentasWPF.ViewModel
{
    public class vmDetalleRecetaValidaciones : AbstractValidator<vmDetalleReceta>
    {
        public vmDetalleRecetaValidaciones()
        {
            RuleFor(d => d.cantidad).NotEmpty().WithMessage("Ingresa una cantidad válida");
            RuleFor(d => d.idProducto).NotEmpty().WithMessage("Ingresa un producto válido");
        }
    }
}
