/*
 * A named table, with the ticket number in IdTicket and a nullable status flag.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Mesa
    {
        public long IdMesa { get; set; }
        public string NombreMesa { get; set; }
        public int IdTicket { get; set; }
        public bool? Estatus { get; set; }
    }
}
