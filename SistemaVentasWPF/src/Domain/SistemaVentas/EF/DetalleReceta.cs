/*
 * One ingredient line of recipe IdReceta: the SubProducto code and its optional quantity.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class DetalleReceta
    {
        public int IdDetalleReceta { get; set; }
        public int IdReceta { get; set; }
        public string SubProducto { get; set; }
        public decimal? Cantidad { get; set; }
    }
}
