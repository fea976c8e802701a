using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// Links an online user to a business.
    /// </summary>
    public class NegocioUsuario
    {
        [Key]
        public int Id { get; set; }
        public int IdNegocio { get; set; }
        public int IdUsuarioSync { get; set; }
    }
}
