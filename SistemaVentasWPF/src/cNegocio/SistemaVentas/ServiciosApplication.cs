/*
 * Declares an empty class with no members or behaviour.
 */
namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class ServiciosApplication
    {
         
    }
}
