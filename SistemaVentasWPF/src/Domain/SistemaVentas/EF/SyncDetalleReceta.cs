/*
 * Maps to table SyncDetalleRecetas, keyed by long IdSync, holding an int IdDetalleReceta and a
 * bool Actualizar flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

[Table("SyncDetalleRecetas")]
public partial class SyncDetalleReceta
{
    [Key]
    public long IdSync { get; set; }

    public int IdDetalleReceta { get; set; }

    public bool Actualizar { get; set; }
}
