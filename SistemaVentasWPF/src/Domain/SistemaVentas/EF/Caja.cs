/*
 * Represents a cash register session with its opening and closing times and owning user, plus view
 * helpers that are not stored. Efectivo keeps an amount rounded to two decimals. Visible and
 * Impresion turn Estatus into opposite WPF visibilities.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Caja
    {
        public long IdCaja { get; set; }
        public bool Estatus { get; set; }
        public DateTime FechaApertura { get; set; }
        public DateTime? FechaCierre { get; set; }
        public long IdUsuario { get; set; }
        [NotMapped]
        public string NombreUsuario { get; set; }
        /// <summary>
        /// Backing store for Efectivo; the setter has already rounded the value it holds.
        /// </summary>
        private double? efectivo;
        [NotMapped]
        public double Efectivo
        {
            // Rounds through decimal, so 12.345 becomes 12.34 under the default to-even rule.
            // Efectivo must be assigned before it is read, because the getter takes Value
            // directly.
            get
            {
                return (double)Math.Round((decimal)efectivo.Value, 2);
            }
            // The cast to decimal throws OverflowException for NaN, for infinity and for values
            // outside the decimal range.
            set
            {
                efectivo = (double)Math.Round((decimal)value, 2);
            }
        }
        [NotMapped]
        public Visibility Visible
        {

            // Shown only when Estatus is false. Hidden keeps the element's layout space.
            get {
                if (Estatus == false)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden; 
                }
            }
        }
        [NotMapped]

        public Visibility Impresion
        {

            // The inverse of Visible: shown only when Estatus is true.
            get
            {
                if (Estatus == true)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }
    }
}
