/*
 * Keyless record of three double totals split into VentaEfectivo, Tarjeta and Transferencia; EF
 * reads it but never tracks it.
 */
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
[Keyless]
public partial class VentasPorVendedor
{
    public double VentaEfectivo { get; set; }
    public double Tarjeta { get; set; }
    public double Transferencia { get; set; }
}
