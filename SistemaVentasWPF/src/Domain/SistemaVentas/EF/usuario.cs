/*
 * Entity with an int IdUsuario, four required strings that start null through null! until set, and
 * a nullable Activo string.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class Usuario
{
    public int IdUsuario { get; set; }

    public string NomUsuario { get; set; } = null!;

    public string Usuario1 { get; set; } = null!;

    public string Perfil { get; set; } = null!;

    public string Contrasena { get; set; } = null!;

    public string? Activo { get; set; }
}
