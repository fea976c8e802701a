/*
 * A recipe sold as product IdProducto, with its name, description and price. DetalleReceta rows
 * carry a matching IdReceta field.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Receta
    {
        public int IdReceta { get; set; }
        public string IdProducto { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public double Precio { get; set; }
    }
}
