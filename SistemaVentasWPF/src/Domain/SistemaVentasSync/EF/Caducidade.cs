/*
 * Entity row whose key is Id; IdCaducidades is a separate plain column, so nothing here makes it
 * unique.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    public class Caducidade
    {
        [Key]
        public long Id { get; set; }
        public long IdCaducidades { get; set; }
        public string Lote { get; set; }
        /// <summary>
        /// Nullable, so a row can be stored without a date.
        /// </summary>
        public DateTime? FechaCaducidad { get; set; }
        public decimal Existencia { get; set; }
        public string IdProducto { get; set; }
        public long IdNegocio { get; set; }
    }
}
