/*
 * Same shape as TblReceta property for property; a column added to one class is not reflected in
 * the other.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class TblTemporal
{
    public long IdProducto { get; set; }

    public string Nombre { get; set; } = null!;

    public int IdReceta { get; set; }

    public decimal PreExistencia { get; set; }

    public decimal? Cantidad { get; set; }

    public decimal? Existencia { get; set; }
}
