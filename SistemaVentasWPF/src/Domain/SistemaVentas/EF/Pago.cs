/*
 * A payment record with the user, supplier, date and item count. It also holds a total that is
 * rounded on read, an integer Pagode origin code, a concept id and a ticket id.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Pago
    {
        public int IdPago { get; set; }
        public string NomUsuario { get; set; }
        public string Proveedor { get; set; }
        
       
        public DateTime FechaPago { get; set; }
        public decimal? CantidadArticulos { get; set; }
        /// <summary>
        /// Holds the total exactly as assigned, without rounding.
        /// </summary>
        private double totalPago;

        public double TotalPago
        {
            // Rounds only when read, so 3.14159 is stored as is and reported as 3.14.
            get
            {
                return Math.Round(totalPago, 2);
            }
            set
            {
                totalPago = value;

            }
        }

        public int Pagode { get; set; }
        public int fkIdConcepto { get; set; }
        public long idTicket { get; set; }
    }
}
