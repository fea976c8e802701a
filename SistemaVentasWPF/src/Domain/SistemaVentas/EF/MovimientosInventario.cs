/*
 * Records an inventory movement: the product, the user name, an integer movement code, its
 * timestamp and a decimal quantity.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class MovimientosInventario
    {
        public string IdProducto { get; set; }
        [MinLength(100)]
        public string NomUsuario { get; set; }
        public int Movimiento { get; set; }
        public DateTime FechaMovimiento { get; set; }
        public decimal Cantidad { get; set; }
    }
}
