/*
 * Records a cancelled ticket line: who cancelled it and when, the product, and the price,
 * discount, quantity and total, all of them nullable.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Cancelacione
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
