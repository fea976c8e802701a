/*
 * Logs a cash movement for a register session: a numeric Movimiento code, its timestamp and user,
 * and an optional amount. Tipo renders the code as Spanish text. Usuario looks up the user name
 * through UsuarioApplication on every read. Efectivo keeps any amount rounded to two decimals
 * while still allowing null.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class MovimientosCaja
    {
        public long IdMovimiento { get; set; }
        public long? IdCaja { get; set; }
        public DateTime Fecha { get; set; }
        public int Movimiento { get; set; }
        public long IdUsuario { get; set; }
        [NotMapped]
        public string Tipo
        {
            get
            {
                // Codes 1 to 8 map to fixed labels. Any other code, including 0 on a new instance,
                // yields an empty string.
                switch (Movimiento)
                {
                    case 1:
                        return "Apertura de caja";
                    case 2:
                        return "Ingreso de fondos";
                    case 3:
                        return "Retiro de fondos";
                    case 4:
                        return "Corte de caja";
                    case 5:
                        return "Ingreso por venta";
                    case 6:
                        return "Pago";
                    case 7:
                        return "Reembolso";
                    case 8:
                        return "Cancelación";


                    default:
                        return "";
                  

                }
            }
            }
        [NotMapped]
        public string Usuario
        {
            get
            {
                // Looks up the user each time the property is read. The long IdUsuario is cast to
                // int, and in an unchecked context that cast keeps only the low 32 bits.
                return usuarioApplication.getUsuario((int)IdUsuario).Usuario1;
            }
        }
        /// <summary>
        /// Created along with each instance, so every MovimientosCaja carries its own
        /// UsuarioApplication.
        /// </summary>
        UsuarioApplication usuarioApplication = new();
        /// <summary>
        /// Null until set; a value is kept rounded to 2 decimals.
        /// </summary>
        private double? efectivo;

        public double? Efectivo
        {
            get
            {
                // Null passes through unchanged. Any other value is rounded through decimal, so
                // 7.125 becomes 7.12 under the default to-even rule.
                return efectivo == null ? null : (double?)Math.Round((decimal)efectivo.Value, 2);
            }
            set
            {
                efectivo = value == null ? null : (double?)Math.Round((decimal)value.Value, 2);
            }
        }
    }
}
