/*
 * Maps to table SyncAlertaCaducidades, keyed by long IdSync, holding an int IdAlertaCaducidades
 * and a bool Actualizar flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

[Table("SyncAlertaCaducidades")]
public partial class SyncAlertaCaducidade
{

    [Key]
    public long IdSync { get; set; }

    public int IdAlertaCaducidades { get; set; }

    public bool Actualizar { get; set; }
}
