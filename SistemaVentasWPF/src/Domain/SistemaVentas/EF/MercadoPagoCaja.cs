/*
 * Links a register name and a machine Mac to a Mercado Pago identifier.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class MercadoPagoCaja
    {
        public int? Id { get; set; }
        public string Caja { get; set; }
        public string Mac { get; set; }
        public string Identificador { get; set; }
    }
}
