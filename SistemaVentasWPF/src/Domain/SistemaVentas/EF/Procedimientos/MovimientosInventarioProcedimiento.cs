/*
 * Keyless record whose mapped columns EF fills on read, plus two [NotMapped] strings that EF
 * ignores and code must set.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos
{
    [Keyless]
    public class MovimientosInventarioProcedimiento
    {
        /// <summary>
        /// Declared nullable yet initialized with null!, so Codigo and Nombre, like Usuario, may be
        /// null after a read.
        /// </summary>
        public string? Codigo { get; set; } = null!;
        public string? Nombre { get; set; } = null!;
        public string? Usuario { get; set; }
        public DateTime Fecha { get; set; }
        public int Movimiento { get; set; }
        public decimal Cantidad { get; set; }

        [NotMapped]
        public string Mov { get; set; }

        [NotMapped]
        public string Icono { get; set; }
    }
}
