/*
 * Associates a branch name with its Mercado Pago identifier, under an optional Id.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class MercadoPagoSucursal
    {
        public int? Id { get; set; }
        public string Sucursal { get; set; }
        public string Identificador { get; set; }
    }
}
