using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// The online copy of a product: Id is the key of the online row, and IdProducto with
    /// IdNegocio names the shop's product.
    /// </summary>
    public class Producto
    {
        [Key]
        public long Id { get; set; }
        public string IdProducto { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public string Marca { get; set; }
        public double Precio { get; set; }
        public decimal Existencia { get; set; }
        public string Subproducto { get; set; }
        public double Costo { get; set; }
        public bool Inventario { get; set; }
        public bool Gramaje { get; set; }
        public bool Caducidades { get; set; }
        public int InventarioMax { get; set; }
        public int InventarioMin { get; set; }
        public bool VentaIndividual { get; set; }
        public bool? VentaNegativa { get; set; }
        public string ProductoSecundario { get; set; }
        public int IdNegocio { get; set; }
    }
}
