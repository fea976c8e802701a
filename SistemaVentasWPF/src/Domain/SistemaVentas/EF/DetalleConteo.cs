/*
 * One product line within the count identified by IdConteo. It holds the expected quantity, the
 * counted amount, a Diferencia value, comments and an optional iteration.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class DetalleConteo
    {
        public long IdDetalleConteo { get; set; }
        public long IdConteo { get; set; }
        public string IdProducto { get; set; }
        public int Cantidad { get; set; }
        public int Conteo { get; set; }
        public int Diferencia { get; set; }
        public string Comentarios { get; set; }
        public int? Iteracion { get; set; }
    }
}
