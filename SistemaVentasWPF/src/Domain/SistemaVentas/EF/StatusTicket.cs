/*
 * Entity whose Id is its key by EF convention, linking an int IdTicket to a required Estatus
 * string.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class StatusTicket
{
    public int Id { get; set; }

    public int IdTicket { get; set; }

    public string Estatus { get; set; } = null!;
}
