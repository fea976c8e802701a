namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// A recipe as the sync API keeps it; Id is the key of the online record.
    /// </summary>
    public class Receta
    {
        public long Id { get; set; }
        public int IdReceta { get; set; }
        public string IdProducto { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public double Precio { get; set; }
        public int IdNegocio { get; set; }
    }
}
