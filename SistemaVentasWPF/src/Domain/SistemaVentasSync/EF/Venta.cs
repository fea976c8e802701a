using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// Id is the key of the online row; IdVenta is the shop's own sale id.
    /// </summary>
    public class Venta
    {
        [Key]
        public long Id { get; set; }
        public long IdVenta { get; set; }
        public string IdUsuario { get; set; }
        public long? IdTicket { get; set; }
        public DateTime? Fecha { get; set; }
        public decimal TotalVenta { get; set; }
        public decimal Efectivo { get; set; }
        public decimal Tarjeta { get; set; }
        public bool MercadoPago { get; set; }
        public double Transferencia { get; set; }
        public int IdNegocio { get; set; }
    }
}
