/*
 * Keyless, partial record of one line with Nombre, Codigo, decimal Cantidad and double Precio and
 * Venta; consDetalleVentaConCostoGanancia extends it with three doubles.
 */
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos
{
    [Keyless]
    public partial class consDetalleVenta
    {
        public string Nombre { get; set; }
        public decimal Cantidad { get; set; }
        public double Precio { get; set; }
        public double Venta { get; set; }
        public string Codigo { get; set; }
    }
}
