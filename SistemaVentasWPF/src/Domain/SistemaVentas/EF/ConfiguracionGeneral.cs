/*
 * Holds the general settings row: the number of tables, ticket header and footer text of up to 500
 * characters each, and printer and printing options. It also holds commission and discount values,
 * a server address of up to 16 characters, and serial scale settings.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public class ConfiguracionGeneral
    {
        [Key]
        public int IdConfiguracion { get; set; }
        public int NumeroMesas { get; set; }
        [MaxLength(500)]
        public string Encabezado { get; set; }
        [MaxLength(500)]
        public string PieDePagina { get; set; }
        public int TamanioImpresora { get; set; }
        public double ComisionRecarga { get; set; }
        public double ComisionServicios { get; set; }
        public bool ImprimirCopia { get; set; }
        public bool ImprimirTicket { get; set; }
        [MaxLength(16)]
        public string IpServidor { get; set; }
        public double Comision { get; set; }
        public bool UsaComision { get; set; }
        public bool DescuentoApertura { get; set; }
        public double MontoDescuentoApertura { get; set; }
        public double PorcentajeValorPuntos { get; set; }
        public bool AperturaCajon { get; set; }
        public bool UsarBascula { get; set; }
        /// <summary>
        /// DefaultValue assigns nothing, so on a new instance COM is null and BauRate is 0 until
        /// they are set or loaded.
        /// </summary>
        [DefaultValue("COM1")]
        public string COM { get; set; }
        [DefaultValue(9600)]
        public int BauRate { get; set; }
    }
}
