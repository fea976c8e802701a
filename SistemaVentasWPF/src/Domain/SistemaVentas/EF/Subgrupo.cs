/*
 * Entity with its own int id, an int IdGrupo, a required Subgrupo1 string and a virtual
 * IdGrupoNavigation reference to one Grupo.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF;

public partial class Subgrupo
{
    public int IdSubgrupos { get; set; }

    public int IdGrupo { get; set; }

    public string Subgrupo1 { get; set; } = null!;

    public virtual Grupo IdGrupoNavigation { get; set; } = null!;
}
