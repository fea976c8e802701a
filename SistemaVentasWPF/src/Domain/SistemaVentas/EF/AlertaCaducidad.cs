/*
 * Holds a per-product day count, keyed by Id, with the product referenced by its string
 * IdProducto.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class AlertaCaducidad
    {
        public int Id { get; set; }
        public string IdProducto { get; set; }
        public int Dias { get; set; }
    }
}
