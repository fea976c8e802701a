using System.ComponentModel.DataAnnotations;

namespace SistemaVentasWPF.Domain.Licencias.EF
{
    /// <summary>
    /// A licence key as the licence server issues it: the days it runs, the stations it allows and
    /// its type (1 and 2 expire on their closing date, 3 only asks for renewal).
    /// </summary>
    public class Licencia
    {
        [Key]
        public int IdLicencia { get; set; }
        public string Clave { get; set; }
        public int Dias { get; set; }
        public int? Equipos { get; set; }
        public int? TipoLicencia { get; set; }
    }
}
