/*
 * Entity made wholly of nullable columns for one ticket line plus a Movimiento string; only Total
 * is rounded when read.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class TicketCancelacionesReembolso
{
    public long? IdTicket { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    public decimal? Cantidad { get; set; }

    public double? Precio { get; set; }

    public double? Descuento { get; set; }

    private double? total;
    /// <summary>
    /// Null stays null; otherwise each get rounds to two decimals, e.g. 7.126 reads as 7.13 while
    /// the field keeps 7.126.
    /// </summary>
    public double? Total
    {
        get { return total.HasValue ? Math.Round(total.Value, 2) : null; }
        set { total = value; }
    }
    public string? Movimiento { get; set; }
}
