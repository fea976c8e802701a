using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// One line of a ticket online; Id is the key of the online row.
    /// </summary>
    public class Ticket
    {
        [Key]
        public long Id { get; set; }
        public long IdTicket { get; set; }
        public string IdProducto { get; set; }
        public string NomProducto { get; set; }
        public decimal? Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Descuento { get; set; }
        public decimal Total { get; set; }
        public int IdNegocio { get; set; }
    }
}
