/*
 * Header of an inventory count: its IdConteo, who ran it, the count and registration timestamps,
 * and the iteration number.
 */
using System;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public class Conteo
    {
        public long Id { get; set; }
        public long IdConteo { get; set; }
        public string NomUsuario { get; set; }
        public DateTime FechaConteo { get; set; }
        public DateTime FechaRegistro { get; set; }
        public int Iteracion { get; set; }


    }
}
