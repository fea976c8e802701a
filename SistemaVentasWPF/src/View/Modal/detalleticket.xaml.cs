/*
 * Shows the lines of one ticket and lets the user stage cancellations or refunds before saving
 * them. The view model is built from the ticket id in Window_Loaded. btn_Click copies the selected
 * line into a new record, negates the quantity of sale lines and drops their discount, recomputes
 * the total, and hands the record with the line's index to agregarCancelacion or agregarReembolso.
 * Button_Click then stores everything staged through GuardarMovimientos.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel.Modal;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para DetalleTicket.xaml
    /// </summary>
    public partial class DetalleTicket : Window
    {
        vmDetalleTicket _vmDetalleTicket;
        private long _idTicket;
        notificacion notificacion;
        /// <summary>
        /// Only the id is kept here; the view model is created once the window has loaded.
        /// </summary>
        public DetalleTicket(long idTicket)
        {
            _idTicket = idTicket;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _vmDetalleTicket = new vmDetalleTicket(_idTicket);
            this.DataContext = _vmDetalleTicket;
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            int modificador = -1;
            // With no row selected, the click does nothing.
            if (dtg.SelectedItem != null)
            {
                TicketCancelacionesReembolso _ticket = (TicketCancelacionesReembolso)dtg.SelectedItem;
                // The line's place in DetalleTicket, which a sorted grid does not change.
                int index = _vmDetalleTicket.DetalleTicket.IndexOf(_ticket);
                // A separate object is built so the line shown in the grid is left unchanged.
                TicketCancelacionesReembolso ticket = new TicketCancelacionesReembolso();

                string tipo = ((Button)sender).CommandParameter as string;

                //copiar información de _ticket a ticket
                {
                    ticket.IdTicket = _ticket.IdTicket;
                    ticket.Codigo = _ticket.Codigo;
                    ticket.Descuento = _ticket.Descuento;
                    ticket.Precio = _ticket.Precio;
                    ticket.Nombre = _ticket.Nombre;
                    ticket.Movimiento = _ticket.Movimiento;
                    ticket.Cantidad = _ticket.Cantidad;
                }
                
                // Only lines whose Movimiento is "Venta" are negated and lose their discount. For
                // example, Cantidad 3 at Precio 20.0 becomes -3, and Total is recomputed as -3 ×
                // 20.0 = -60.0. Other movements keep their quantity, so their Total is simply
                // Cantidad times Precio.
                if(_ticket.Movimiento == "Venta")
                {
                    //Hacer a las cantidades negativas
                    ticket.Cantidad = ticket.Cantidad * modificador;
                    
                    //Quito descuento
                    if (_ticket.Descuento > 0)
                    {
                        ticket.Descuento = 0;
                    }
                }
                    
                //Recalcular total
                ticket.Total = (double)ticket.Cantidad.Value * _ticket.Precio;
                
                // CommandParameter picks the action; any other value stages nothing.
                if (tipo == "cancelar") 
                {
                    _vmDetalleTicket.agregarCancelacion(ticket, index);
                }
                else if(tipo == "reembolsar")
                {
                    _vmDetalleTicket.agregarReembolso(ticket, index);
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stores the staged cancellations and refunds; any exception is shown as an error
                // notification.
                _vmDetalleTicket.GuardarMovimientos();
                notificacion = new notificacion("Listo", "Movimientos se guardaron correctamente", "correcto");
                notificacion.Show();
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }
    }
}
