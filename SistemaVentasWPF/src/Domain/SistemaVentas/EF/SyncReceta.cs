/*
 * Maps to table SyncRecetas, keyed by long IdSync, holding an int IdReceta and a bool Actualizar
 * flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

[Table("SyncRecetas")]
public partial class SyncReceta
{
    [Key]
    public long IdSync { get; set; }

    public int IdReceta { get; set; }

    public bool Actualizar { get; set; }

}
