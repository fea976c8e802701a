/*
 * Extends Pago with a text label for its Pagode code and an expense concept name for display.
 */
namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public class PagoConcepto : Pago
    {
        public string PagodeTexto
        {
            get
            {
                // Code 1 reads as Caja and 2 as Externo; any other value, including 0, reads as
                // Desconocido.
                switch (Pagode)
                {
                    case 1:
                        return "Caja";
                    case 2:
                        return "Externo";

                    default:
                        return "Desconocido";
                }
            }
        }

        public string ConceptodeGasto { get; set; }
    }

}
