/*
 * Keyless flat record: EF Core can fill it from query results but never tracks, inserts or updates
 * it; the null! strings start null until filled.
 */
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos
{
    [Keyless]
    public class ConsDetalleReceta
    {
        public int Receta { get; set; }
        public string Producto { get; set; } = null!;
        public string Nombre { get; set; } = null!;
        public decimal Cantidad { get; set; }
        public decimal Existencia { get; set; }
    }
}
