using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel.Modal;
using Xunit;

namespace SistemaVentasWPF.Tests
{
    /// <summary>
    /// The ticket detail's pending cancellations and refunds, as its row buttons add them. The
    /// view model is built without its constructor, which loads the ticket from the database.
    /// </summary>
    public class DetalleTicketTests
    {
        private static TicketCancelacionesReembolso Linea(decimal cantidad, string movimiento = "Venta") => new TicketCancelacionesReembolso
        {
            IdTicket = 7,
            Codigo = "750100",
            Nombre = "Pan blanco",
            Precio = 10,
            Cantidad = cantidad,
            Total = (double)cantidad * 10,
            Movimiento = movimiento
        };

        [Fact]
        public void NoSeCancelaNiReembolsaMasDeLoQueQueda()
        {
            // The same product sold on two rows, 2 and 3 pieces.
            var detalle = (vmDetalleTicket)RuntimeHelpers.GetUninitializedObject(typeof(vmDetalleTicket));
            detalle.DetalleTicket = new ObservableCollection<TicketCancelacionesReembolso> { Linea(2), Linea(3) };
            detalle.Cancelar = new ObservableCollection<TicketCancelacionesReembolso>();
            detalle.Reembolsar = new ObservableCollection<TicketCancelacionesReembolso>();

            detalle.agregarCancelacion(Linea(-3), 1);
            detalle.agregarCancelacion(Linea(-3), 1);
            detalle.agregarReembolso(Linea(-3), 1);
            detalle.agregarReembolso(Linea(-2), 0);

            Assert.Single(detalle.Cancelar);
            Assert.Single(detalle.Reembolsar);
            Assert.Equal(0, detalle.DetalleTicket.Sum(d => d.Cantidad));
            Assert.Equal(0, detalle.TotalVenta);
        }
    }
}
