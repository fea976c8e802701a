/*
 * Copies local ticket lines into the cloud Ticket shape, stamped with the online business id, and
 * sends them to RepoTicketsSync to insert or update; the two queries pass straight through.
 */
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios;
using System.Collections.Generic;
using VentasEF = SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.cNegocio.SistemaVentasSync
{
    public class TicketSyncApplication
    {
        RepoTicketsSync repoTicketsSync = new RepoTicketsSync();

        public TicketSyncApplication()
        {
        }

        public List<Ticket> ConsultarTickets(int IdNegocioOnline)
        {
            return repoTicketsSync.ConsultarTickets(IdNegocioOnline);
        }

        public Ticket consultarTicket(long idTicket, int IdNegocioOnline)
        {
           return repoTicketsSync.ConsultarTicket(idTicket, IdNegocioOnline);
        }

        /// <summary>
        /// Only quantity, product, name, price, total, discount and ticket id are carried;
        /// NombreProducto becomes NomProducto, and Precio, Total and Descuento are cast to decimal,
        /// where a null in a nullable source would make the cast throw.
        /// </summary>
        public Ticket actualizarTicket( VentasEF.Ticket Ticket, int IdNegocioOnline)
        {
            Ticket ticktePush = new Ticket();
            ticktePush.Cantidad = Ticket.Cantidad;
            ticktePush.IdProducto =  Ticket.IdProducto;
            ticktePush.NomProducto = Ticket.NombreProducto;
            ticktePush.Precio =(decimal) Ticket.Precio;
            ticktePush.Total = (decimal)Ticket.Total;
            ticktePush.Descuento =(decimal) Ticket.Descuento;
            ticktePush.IdNegocio = IdNegocioOnline;
            ticktePush.IdTicket = Ticket.IdTicket;

            return repoTicketsSync.actualizarTicket(ticktePush);
        }
        
        /// <summary>
        /// Same mapping as actualizarTicket, inserted instead of updated.
        /// </summary>
        public Ticket registrarTicket( VentasEF.Ticket Ticket, int IdNegocioOnline)
        {
            Ticket ticktePush = new Ticket();
            ticktePush.Cantidad = Ticket.Cantidad;
            ticktePush.IdProducto =  Ticket.IdProducto;
            ticktePush.NomProducto = Ticket.NombreProducto;
            ticktePush.Precio =(decimal) Ticket.Precio;
            ticktePush.Total = (decimal)Ticket.Total;
            ticktePush.Descuento =(decimal) Ticket.Descuento;
            ticktePush.IdNegocio = IdNegocioOnline;
            ticktePush.IdTicket = Ticket.IdTicket;
           
            return repoTicketsSync.registrarTicket(ticktePush);
        }
    }
}
