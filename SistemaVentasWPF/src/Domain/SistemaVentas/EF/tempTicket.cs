/*
 * Entity keyed by long Id holding one line per IdTicket with decimal Cantidad and double Precio,
 * Descuento and Total. Unlike Ticket, its IdProducto is a non-null long rather than a nullable
 * string.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class TempTicket
{
    [Key]
    public long Id { get; set; }

    public int IdTicket { get; set; }

    public long IdProducto { get; set; }

    public string? NombreProducto { get; set; }

    public decimal Cantidad { get; set; }

    public double Precio { get; set; }

    public double Descuento { get; set; }

    public double Total { get; set; }
}
