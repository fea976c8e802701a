/*
 * Entity with an int IdVenta, a required IdUsuario string, a Fecha and payment amounts of which
 * Tarjeta alone is non-nullable.
 */
using System;
using System.ComponentModel;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class Venta
{
    public int IdVenta { get; set; }

    public string IdUsuario { get; set; } = null!;

    public int IdTicket { get; set; }

    public DateTime Fecha { get; set; }

    public double? TotalVenta { get; set; }

    public double? Efectivo { get; set; }

    public double Tarjeta { get; set; }

    public bool? MercadoPago { get; set; }

    public double? Transferencia { get; set; }

    /// <summary>
    /// DefaultValue is metadata only and assigns nothing; Puntos and IdCliente start at 0 because
    /// that is their type's default.
    /// </summary>
    [DefaultValue(0)]
    public double Puntos { get; set; }
    [DefaultValue(0)]
    public int IdCliente { get; set; }
}
