/*
 * Entity with a long IdProducto, required Nombre, int IdReceta and decimal PreExistencia, plus
 * nullable Cantidad and Existencia.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class TblReceta
{
    public long IdProducto { get; set; }

    public string Nombre { get; set; } = null!;

    public int IdReceta { get; set; }

    public decimal PreExistencia { get; set; }

    public decimal? Cantidad { get; set; }

    public decimal? Existencia { get; set; }
}
