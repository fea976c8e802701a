/*
 * Entity with a long IdSync, a nullable long IdVenta and a three-state Actualizar.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class SyncVenta
{
    public long IdSync { get; set; }

    public long? IdVenta { get; set; }

    public bool? Actualizar { get; set; }
}
