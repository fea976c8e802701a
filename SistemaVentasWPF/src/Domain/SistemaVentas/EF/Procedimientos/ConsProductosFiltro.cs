/*
 * Keyless record pairing a string IdProducto and Nombre with a double Precio and a decimal
 * Existencia, read but never tracked.
 */
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos
{
    [Keyless]
    public class ConsProductosFiltro
    {
        public string IdProducto { get; set; }
        public string Nombre { get; set; }
        public double Precio { get; set; }
        public decimal Existencia { get; set; }
    }
}
