/*
 * Carries five settable integer properties as plain data, with no logic, defaults beyond zero, or
 * validation.
 */
namespace Impresion.ViewModel
{
    public class EncabezadoViewModel
    {
        public int Negocio { get; set; }
        public int Logo { get; set; }
        public int Vendedor { get; set; }
        public int NumTicket { get; set; }
        public int NumVenta { get; set; }
    }
}
