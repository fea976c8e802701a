/*
 * Entity row keyed by Id that links a numbered recipe to a product string, scoped by IdNegocio.
 */
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    public class DetalleReceta
    {
        [Key]
        public long Id { get; set; }
        public int IdDetalleReceta { get; set; }
        public int IdReceta { get; set; }
        public string SubProducto { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no quantity at all.
        /// </summary>
        public decimal? Cantidad { get; set; }
        public long IdNegocio { get; set; }
    }
}
