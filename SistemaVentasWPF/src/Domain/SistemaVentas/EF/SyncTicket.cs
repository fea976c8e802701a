/*
 * Entity with long IdSync, a nullable long IdTicket and string IdProducto, and a three-state bool?
 * Actualizar.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class SyncTicket
{
    public long IdSync { get; set; }

    public long? IdTicket { get; set; }

    public string? IdProducto { get; set; }

    public bool? Actualizar { get; set; }
}
