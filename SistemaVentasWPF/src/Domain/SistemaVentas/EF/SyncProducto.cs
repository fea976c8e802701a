/*
 * Entity with a long IdSync, a nullable IdProducto string and a three-state bool? Actualizar.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class SyncProducto
{
    public long IdSync { get; set; }

    public string? IdProducto { get; set; }

    public bool? Actualizar { get; set; }
}
