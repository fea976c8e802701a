/*
 * Plain data holder filled as one flat record per row, with a start and end DateTime pair and no
 * behaviour of its own; unlike several sibling types here it carries no [Keyless] attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos
{
    public class ConsDescuentos
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Producto { get; set; }
        public DateTime Inicia { get; set; }
        public DateTime Termina { get; set; }
        public int TipoDescuento { get; set; }
        public double Descuento { get; set; }
        public int Piezas { get; set; }
        public int IdGrupo { get; set; }

        /// <summary>
        /// [NotMapped] makes EF skip this text on read and write, so it stays null until code
        /// assigns it.
        /// </summary>
        [NotMapped]
        public string TipodeDescuento { get; set; }
    }
}
