/*
 * Extends the keyless line record with Costo and CostoTotal as stored, plus a Ganancia that is
 * kept as given but read back rounded.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos
{
    public class consDetalleVentaConCostoGanancia : consDetalleVenta
    {
        public double Costo { get; set; }
        public double CostoTotal { get; set; }
        private double _ganancia;

        /// <summary>
        /// Rounds to two decimals on every read, e.g. set 12.3456 and get 12.35, while the field
        /// keeps the unrounded value.
        /// </summary>
        public double Ganancia
        {
            get => Math.Round(_ganancia, 2);
            set => _ganancia = value;
        }
    }
}
