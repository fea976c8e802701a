/*
 * Join row that links a product code to a group id, with navigation properties to the Grupo and
 * the Producto on either side.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class ProductoGrupo
    {
        public int Id { get; set; }
        public string IdProducto { get; set; }
        public int IdGrupo { get; set; }

        public virtual Grupo IdGrupoNavigation { get; set; }
        public virtual Producto IdProductoNavigation { get; set; }
    }
}
