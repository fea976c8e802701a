/*
 * Records one lot of a product with its expiry date and stock, plus fields that are not stored.
 * ColorCaducidad combines FechaCaducidad with the Dias window the caller supplies and returns a
 * red, orange or green brush.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Media;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Caducidade
    {
        public long Id { get; set; }
        public string Lote { get; set; }
        public DateTime? FechaCaducidad { get; set; }
        public decimal Existencia { get; set; }
        public string IdProducto { get; set; }
        /// <summary>
        /// Not stored. The caller sets it before reading ColorCaducidad; otherwise the window is
        /// the default 0 and anything after today shows green.
        /// </summary>
        [NotMapped]
        public int Dias { get; set; }
        [NotMapped]
        public string Nombre { get; set; }
        [NotMapped]
        public Brush ColorCaducidad
        {
            get
            {
                // Returns red when the lot has expired or expires today, and orange when it
                // expires within Dias days (for example, Dias 7 and expiry 5 days ahead). Anything
                // later is green. A null FechaCaducidad fails both comparisons, so it yields
                // green.
                if (FechaCaducidad <= DateTime.Today)
                {
                    return Brushes.Red;
                }
                if (FechaCaducidad <= DateTime.Today.AddDays(Dias))
                {
                    return Brushes.Orange;
                }
                else
                {
                    return Brushes.Green;
                }
            }
        }
    }
}
