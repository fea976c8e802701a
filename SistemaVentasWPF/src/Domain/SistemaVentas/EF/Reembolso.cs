/*
 * Records a refunded ticket line with the same fields as Cancelacione: registration time, user,
 * ticket and product, plus a nullable price, discount, quantity and total.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Reembolso
    {
        public int Id { get; set; }
        public DateTime? FechaRegistro { get; set; }
        public string IdUsuario { get; set; }
        public long? IdTicket { get; set; }
        public string IdProducto { get; set; }
        public double? Precio { get; set; }
        public double? Descuento { get; set; }
        public decimal? Cantidad { get; set; }
        public double? Total { get; set; }

    }
}
