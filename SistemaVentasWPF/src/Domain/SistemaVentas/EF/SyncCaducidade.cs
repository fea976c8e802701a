/*
 * Maps to table SyncCaducidades, keyed by long IdSync, holding an int IdCaducidades and a bool
 * Actualizar flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

[Table("SyncCaducidades")]
public partial class SyncCaducidade
{
    [Key]
    public long IdSync { get; set; }

    public int IdCaducidades { get; set; }

    public bool Actualizar { get; set; }
}
