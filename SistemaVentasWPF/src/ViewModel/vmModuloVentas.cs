/*
 * Plain bindable state with no logic of its own. Each property keeps its value in a backing field
 * and raises a change notice under its own name, so the sale screens redraw whenever code assigns
 * it. Changes made inside data or listTicketsAbiertos without assigning the property raise no
 * notice, because only the setters notify.
 */
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;

namespace SistemaVentasWPF.ViewModel
{
    /// <summary>
    /// State of the sale screens (Venta and VentaRapida): the code being typed, the open ticket and
    /// its lines and total, the open tickets, the sale of the day, and the figures of the last
    /// paid ticket ("UT") that the reprint uses.
    /// </summary>
    public class vmModuloVentas : ObservableBase
    {
        private string _idProducto;
        public string idProducto
        {
            get { return _idProducto; }
            set { _idProducto = value; OnPropertyChanged("idProducto"); }
        }

        /// <summary>
        /// numTicket and numUTicket are separate fields, so setting the open ticket's number never
        /// changes the last paid ticket's number used by the reprint.
        /// </summary>
        private long _numTicket;
        public long numTicket
        {
            get { return _numTicket; }
            set { _numTicket = value; OnPropertyChanged("numTicket"); }
        }

        private long _numUTicket;
        public long numUTicket
        {
            get { return _numUTicket; }
            set { _numUTicket = value; OnPropertyChanged("numUTicket"); }
        }

        private bool _ticketCreado;
        public bool ticketCreado
        {
            get { return _ticketCreado; }
            set { _ticketCreado = value; OnPropertyChanged("ticketCreado"); }
        }

        /// <summary>
        /// Starts as an empty list rather than null, so a binding or loop over data works before
        /// any ticket is loaded.
        /// </summary>
        private List<TicketCancelacionesReembolso> _data = new List<TicketCancelacionesReembolso>();
        public List<TicketCancelacionesReembolso> data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged("data"); }
        }

        private double _total;
        public double total
        {
            get { return _total; }
            set { _total = value; OnPropertyChanged("total"); }
        }

        private double _totalUT;
        public double totalUT
        {
            get { return _totalUT; }
            set { _totalUT = value; OnPropertyChanged("totalUT"); }
        }

        /// <summary>
        /// efectivoUT, tarjetaUT, transferenciaUT and cambioUT are set independently, and nothing
        /// here checks that they add up to totalUT.
        /// </summary>
        private double _efectivoUT;
        public double efectivoUT
        {
            get { return _efectivoUT; }
            set { _efectivoUT = value; OnPropertyChanged("efectivoUT"); }
        }

        private double _tarjetaUT;
        public double tarjetaUT
        {
            get { return _tarjetaUT; }
            set { _tarjetaUT = value; OnPropertyChanged("tarjetaUT"); }
        }

        private double _transferenciaUT;
        public double transferenciaUT
        {
            get { return _transferenciaUT; }
            set { _transferenciaUT = value; OnPropertyChanged("transferenciaUT"); }
        }

        private double _cambioUT;
        public double cambioUT
        {
            get { return _cambioUT; }
            set { _cambioUT = value; OnPropertyChanged("cambioUT"); }
        }

        /// <summary>
        /// NumVentaUT is a long while numVentaConsecutivoVenta is an int, and the two are not kept
        /// in step here.
        /// </summary>
        private long _numVentaUT;
        public long NumVentaUT
        {
            get { return _numVentaUT; }
            set { _numVentaUT = value; OnPropertyChanged("NumVentaUT"); }
        }

        private int _numVentaConsecutivoVenta;
        public int numVentaConsecutivoVenta
        {
            get { return _numVentaConsecutivoVenta; }
            set { _numVentaConsecutivoVenta = value; OnPropertyChanged("numVentaConsecutivoVenta"); }
        }

        /// <summary>
        /// Starts empty rather than null. Because the property shares its type's name,
        /// listTicketsAbiertos inside this class can refer to either, and C# resolves it by
        /// context.
        /// </summary>
        private List<listTicketsAbiertos> _listTicketsAbiertos = new List<listTicketsAbiertos>();
        public List<listTicketsAbiertos> listTicketsAbiertos
        {
            get { return _listTicketsAbiertos; }
            set { _listTicketsAbiertos = value; OnPropertyChanged("listTicketsAbiertos"); }
        }
    }
}
