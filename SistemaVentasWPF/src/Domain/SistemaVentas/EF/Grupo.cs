/*
 * A product group with its name in Grupo1, plus collections of its ProductoGrupo links and
 * Subgrupo entries.
 */
using System.Collections.Generic;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Grupo
    {
        /// <summary>
        /// Starts both collections as empty HashSets, so they are never null on a new instance.
        /// </summary>
        public Grupo()
        {
            ProductoGrupos = new HashSet<ProductoGrupo>();
            Subgrupos = new HashSet<Subgrupo>();
        }

        public int IdGrupo { get; set; }
        public string Grupo1 { get; set; }

        public virtual ICollection<ProductoGrupo> ProductoGrupos { get; set; }
        public virtual ICollection<Subgrupo> Subgrupos { get; set; }
    }
}
