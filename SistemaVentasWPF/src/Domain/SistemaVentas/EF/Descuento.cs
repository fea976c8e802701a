/*
 * Describes a discount on a product or group, valid from FechaInicio to FechaFin. It holds an
 * integer type code, an optional piece count and the amount in Descuento1.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Descuento
    {
        public int IdDescuento { get; set; }
        public string IdProducto { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public int TipoDescuento { get; set; }
        public int? Piezas { get; set; }
        public int IdGrupo { get; set; }
        public double Descuento1 { get; set; }
    }
}
