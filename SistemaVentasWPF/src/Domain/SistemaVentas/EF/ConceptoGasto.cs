/*
 * Maps an expense concept to the ConceptosGasto table, keyed by IdConcepto, with its display name
 * in NombreConcepto.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    [Table("ConceptosGasto")]
    public class ConceptoGasto
    {
        [Key]
        public int IdConcepto { get; set; }

        public string NombreConcepto { get; set; }
    }
}
