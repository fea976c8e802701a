/*
 * The amount for one ticket line: product, decimal quantity, unit price and total, tied to an
 * integer IdTicket.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Importe
    {
        public long Id { get; set; }
        public int IdTicket { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public double Precio { get; set; }
        public double Total { get; set; }
    }
}
