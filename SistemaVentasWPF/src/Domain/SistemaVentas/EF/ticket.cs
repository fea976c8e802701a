/*
 * Entity keyed by long Id with the same columns as TempTicket except IdProducto, which here is a
 * nullable string; Cantidad is decimal while the three amounts are doubles.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class Ticket
{
    [Key]
    public long Id { get; set; }

    public int IdTicket { get; set; }

    public string? IdProducto { get; set; }

    public string? NombreProducto { get; set; }

    public decimal Cantidad { get; set; }

    public double Precio { get; set; }

    public double Descuento { get; set; }

    public double Total { get; set; }
}
