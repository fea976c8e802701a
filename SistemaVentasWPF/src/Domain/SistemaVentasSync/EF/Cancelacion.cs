/*
 * Entity row keyed by Id that holds one product line with quantity, unit price, discount and
 * total, tied to a ticket, a user and a business by their identifiers. Total is stored as given
 * and is not computed from the other amounts here.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    public class Cancelacion
    {
        [Key]
        public long Id { get; set; }
        public long IdCancelacion { get; set; }
        public DateTime FechaRegistro { get; set; }
        public string IdUsuario { get; set; }
        public long IdTicket { get; set; }
        public string IdProducto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Descuento { get; set; }
        public decimal Total { get; set; }
        public long IdNegocio { get; set; }
    }
}
