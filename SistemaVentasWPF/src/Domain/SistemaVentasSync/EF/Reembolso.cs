using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// Id is the key of the online row; IdReembolso is the shop's own refund id.
    /// </summary>
    public class Reembolso
    {
        [Key]
        public long Id { get; set; }
        public long IdReembolso { get; set; }
        public DateTime FechaRegistro { get; set; }
        public string IdUsuario { get; set; }
        public long IdTicket { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Descuento { get; set; }
        public decimal Total { get; set; }
        public int IdNegocio { get; set; }
    }
}
