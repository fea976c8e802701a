/*
 * Async Sivetel operations, each given the stored Sivetel configuration: query balances, list
 * products or services, reserve a transaction, then process it by the request id the reservation
 * returned.
 */
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Threading.Tasks;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public interface ISivetelServices
    {
        Task<ObjSivetel> ConsultarSaldos(Sivetel sivetel);
        Task<Productos_ServiciosSivetel> ObtenerProductos(Sivetel sivetel);
        Task<Productos_ServiciosSivetel> ObtenerServicios(Sivetel sivetel);
        Task<ObjSivetel> ReservarTransaccion(Sivetel sivetel, string producto, string referencia = "", string numero = "", string monto = "");
        Task<ObjSivetel> ProcesarTransaccion(Sivetel sivetel, string requestId);
    }
}
