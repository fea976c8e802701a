using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// An online user who can authorise from outside the shop; NegocioUsuarios ties it to the
    /// businesses it serves.
    /// </summary>
    public class Usuario
    {
        [Key]
        public int IdUsuarioSync { get; set; }
        public string Correo { get; set; }
        public string Contrasena { get; set; }
        public string Nombre { get; set; }
        public DateTime FechaCreacion { get; set; }
        public int TipoUsuario { get; set; }
    }
}
