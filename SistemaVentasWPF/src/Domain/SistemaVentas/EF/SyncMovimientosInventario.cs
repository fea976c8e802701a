/*
 * Maps to table SyncMovimientosInventario keyed by long IdSync, holding a nullable IdProducto
 * string, a FechaMovimiento and an Actualizar that can be null, true or false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

[Table("SyncMovimientosInventario")]
public partial class SyncMovimientosInventario
{
    [Key]
    public long IdSync { get; set; }
    public string? IdProducto { get; set; }

    public DateTime FechaMovimiento { get; set; }

    public bool? Actualizar { get; set; }
}
