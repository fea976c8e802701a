/*
 * Pairs an integer Id with a machine's Mac string.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Equipo
    {
        public int Id { get; set; }
        public string Mac { get; set; }
    }
}
