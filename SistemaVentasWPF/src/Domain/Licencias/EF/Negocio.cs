using System;
using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.Licencias.EF
{
    /// <summary>
    /// A business registered on the licence server under a key; the shop copies it into its own
    /// Negocio row, with IdNegocio as IdNegocioOnline.
    /// </summary>
    public class Negocio
    {
        [Key]
        public int IdNegocio { get; set; }
        public string Nombre { get; set; }
        public DateTime? FechaInstalacion { get; set; }
        public string Licencia { get; set; }
        public int? TipoLicencia { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaCierre { get; set; }
        public bool Estatus { get; set; }
        public int? Equipos { get; set; }
        public bool? Sincronizar { get; set; }
    }
}
