/*
 * Stores one service payment transaction: ticket, request id, timestamp, reference and folio. It
 * also holds the amount with its charge, credit and final balance, the product, a success flag and
 * the returned message.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class PagoServiciosSivetel
    {
        public long Id { get; set; }
        public long? Ticket { get; set; }
        public string RequestId { get; set; }
        public DateTime? Fecha { get; set; }
        public string Referencia { get; set; }
        public string Folio { get; set; }
        public double? Monto { get; set; }
        public double? Cargo { get; set; }
        public double? Abono { get; set; }
        public string Producto { get; set; }
        public double? Saldofinal { get; set; }
        public bool? Exitosa { get; set; }
        public string Mensaje { get; set; }
    }
}
