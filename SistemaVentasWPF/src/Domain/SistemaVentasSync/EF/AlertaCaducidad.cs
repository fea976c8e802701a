/*
 * Entity Framework row with Id as its key, linking a business number and a product identifier to a
 * count of days.
 */
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    public class AlertaCaducidad
    {
        [Key]
        public int Id { get; set; }
        public int IdNegocio { get; set; }
        public string IdProducto { get; set; }
        public int Dias { get; set; }
    }
}
