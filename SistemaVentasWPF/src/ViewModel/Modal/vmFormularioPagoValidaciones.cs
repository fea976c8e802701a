/*
 * Validation rules for the payment form: the amount must not be zero, and both the expense concept
 * and the paying box must be non-null. No custom messages are set, so FluentValidation's default
 * messages apply.
 */
namespace SistemaVentasWPF.ViewModel.Modal
{
    using FluentValidation;
    using FluentValidation.Results;
    using SistemaVentasWPF.Domain.SistemaVentas.EF;

    public class vmFormularioPagoValidaciones : AbstractValidator<vmFormularioPago>
    {
        public vmFormularioPagoValidaciones()
        {
            RuleFor(r => r.Monto).NotEqual(0);
            RuleFor(r => r.ConceptoGasto).NotNull();
            RuleFor(r => r.CajasPago).NotNull();
        }
    }
}
