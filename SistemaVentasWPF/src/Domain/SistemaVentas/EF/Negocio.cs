/*
 * Describes the business installation: its name, install date, license key and type, start and
 * closing dates, a status flag, an equipment count, an online business id and a sync flag.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Negocio
    {
        public long Id { get; set; }
        public string Nombre { get; set; }
        public DateTime? FechaInstalacion { get; set; }
        public string Licencia { get; set; }
        public int? TipoLicencia { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaCierre { get; set; }
        public bool Estatus { get; set; }
        public int? Equipos { get; set; }
        public int? IdNegocioOnline { get; set; }
        public bool? Sincronizar { get; set; }
    }
}
