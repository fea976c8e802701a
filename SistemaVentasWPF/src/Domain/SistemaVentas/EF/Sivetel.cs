/*
 * Entity with an int Id, its key by EF convention, and three nullable strings: Cuenta, Usuario and
 * Pass.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class Sivetel
{
    public int Id { get; set; }

    public string? Cuenta { get; set; }

    public string? Usuario { get; set; }

    public string? Pass { get; set; }
}
