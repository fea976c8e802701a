/*
 * Entity keyed by long IdSync with a long IdReembolso and a bool Actualizar flag.
 */
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class SyncReembolso
{
    [Key]
    public long IdSync { get; set; }

    public long IdReembolso { get; set; }

    public bool Actualizar { get; set; }
}
