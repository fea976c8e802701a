/*
 * Entity keyed by long IdSync with a long IdCancelacion and bool Actualizar; without [Table], its
 * table name follows EF defaults.
 */
using SistemaVentasWPF;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class SyncCancelacion
{

    [Key]
    public long IdSync { get; set; }

    public long IdCancelacion { get; set; }

    public bool Actualizar { get; set; }
}
