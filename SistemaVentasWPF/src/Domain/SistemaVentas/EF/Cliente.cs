/*
 * Maps a customer to the Clientes table. Data annotations require names and a phone of at most 10
 * characters, and validate Correo as an email address.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    [Table("Clientes")]
    public class Cliente
    {
        [Key]
        public int IdCliente { get; set; }

        [Required]
        [StringLength(50)]
        public string Nombres { get; set; }

        [Required]
        [StringLength(50)]
        public string ApellidoPaterno { get; set; }
        
        [StringLength(50)]
        public string ApellidoMaterno { get; set; }

        [EmailAddress]
        public string Correo { get; set; }

        [Required]
        [StringLength(10)]
        public string Celular { get; set; }
        /// <summary>
        /// DefaultValue is metadata only and sets nothing; the count starts at 0 because int does.
        /// </summary>
        [DefaultValue(0)]
        public int CantidadTransacciones { get; set; }
        public DateTime FechaUltimaVisita { get; set; }


    }

}
