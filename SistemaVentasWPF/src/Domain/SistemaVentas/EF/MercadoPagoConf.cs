/*
 * Holds Mercado Pago account settings: user and sponsor ids, the public key and the access token.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class MercadoPagoConf
    {
        public int? UserId { get; set; }

        public int? SponsorId { get; set; }

        public string PublicKey { get; set; }

        public string AccesToken { get; set; }
    }
}
