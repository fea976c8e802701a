namespace SistemaVentasWPF.cNegocio.Modelos
{
    /// <summary>
    /// An open ticket in the sale screen's ticket list: its number and the text shown for it.
    /// </summary>
    public class listTicketsAbiertos
    {
        public int ticket { get; set; }
        public string nomTicket { get; set; }
    }
}
