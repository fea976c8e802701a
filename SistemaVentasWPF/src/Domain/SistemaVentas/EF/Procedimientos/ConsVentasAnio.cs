/*
 * Keyless record of one double Total per Mes and Anio pair, read by EF but never tracked.
 */
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
[Keyless]
public partial class consVentasAnio
{
    public int Mes { get; set; }
    public int Anio { get; set; }
    public double Total { get; set; }
}
