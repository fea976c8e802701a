/*
 * Holds ticket-header numbers as integer properties, each of which raises a change notification
 * under its own name on every set, so bound views refresh whenever a value is assigned.
 */
namespace SistemaVentasWPF.ViewModel
{
    public class EncabezadoViewModel: ObservableBase
    {
        private int negocio;
        /// <summary>
        /// The notification is raised even when the new value equals the old one.
        /// </summary>
        public int Negocio { get => negocio; set { negocio = value; OnPropertyChanged("Negocio"); } }

        private int logo;
        public int Logo { get=>logo; set { logo = value; OnPropertyChanged("Logo"); } }

        private int vendedor;
        public int Vendedor { get=>vendedor; set { vendedor = value; OnPropertyChanged("Vendedor"); } }

        private int numTicket;
        public int NumTicket { get => numTicket; set { numTicket = value; OnPropertyChanged("NumTicket"); } }

        private int numVenta;
        public int NumVenta { get => numVenta; set { numVenta = value; OnPropertyChanged("NumVenta"); } }
    }
}
