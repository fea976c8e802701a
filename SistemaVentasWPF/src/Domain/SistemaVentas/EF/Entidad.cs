/*
 * Carries a single integer id and nothing else.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Entidad
    {
        public int id { get; set; }
    }
}
