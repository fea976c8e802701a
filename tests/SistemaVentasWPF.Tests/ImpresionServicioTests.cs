/*
 * Prints through ImpresionServicio using the station's settings, which the static constructor
 * fixes once. The ticket and order-note tests delete Prueba.pdf, print with prueba: true and check
 * that the file comes back non-empty. The summary and close-out tests count completed CUPS jobs
 * with lpstat before printing, then wait for that count to grow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using Xunit;

namespace SistemaVentasWPF.Tests
{
    /// <summary>
    /// The four prints as the program runs them, through ImpresionServicio and the
    /// station's settings: the ticket and the order note print to their file, the summary and the
    /// close-out go to the default printer (a CUPS queue here).
    /// </summary>
    public class ImpresionServicioTests
    {
        private const string Archivo = "C:\\SistemaVentas\\Prueba.pdf";

        static ImpresionServicioTests()
        {
            if (!File.Exists("C:\\SistemaVentas\\logo.png"))
            {
                using var logo = new Bitmap(20, 16);
                logo.Save("C:\\SistemaVentas\\logo.png");
            }
            // AddRange appends, so each list is cleared first. The fragments give the same
            // positions that the layout tests set on EncabezadoViewModel directly.
            var ajustes = Properties.Settings.Default;
            ajustes.NombreNegocio = "Abarrotes Lupita";
            ajustes.NombreUsuario = "Ana";
            ajustes.TamanioImp = "80";
            ajustes.Encabezado.Clear();
            ajustes.Encabezado.AddRange(new[] { "\"Logo\":-1", "\"Negocio\":0", "\"NumVenta\":1", "\"NumTicket\":2", "\"Vendedor\":3" });
            ajustes.PiedePagina.Clear();
            ajustes.PiedePagina.AddRange(new[] { "\"Logo\":-1", "\"Negocio\":-1", "\"NumVenta\":-1", "\"NumTicket\":-1", "\"Vendedor\":-1" });
        }

        /// <summary>
        /// The two lines total 31 + 24 = 55, which is the Total the ticket tests pass; 100 in cash
        /// leaves the change of 45.
        /// </summary>
        private static List<TicketCancelacionesReembolso> Lineas()
        {
            return new List<TicketCancelacionesReembolso>
            {
                new TicketCancelacionesReembolso { IdTicket = 7, Codigo = "750100", Nombre = "Refresco", Cantidad = 2, Precio = 15.5, Descuento = 0, Total = 31, Movimiento = "Venta" },
                new TicketCancelacionesReembolso { IdTicket = 7, Codigo = "750101", Nombre = "Pan dulce", Cantidad = 3, Precio = 8, Descuento = 0, Total = 24, Movimiento = "Venta" },
            };
        }

        private static int TrabajosCompletados()
        {
            // The output is read to the end before WaitForExit, so a full pipe cannot stall
            // lpstat. Each non-empty line is one completed job.
            var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W completed -o") { RedirectStandardOutput = true });
            string salida = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return salida.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length;
        }

        private static void EsperarTrabajoNuevo(int antes)
        {
            // Polls at most 50 times, 200 ms apart (about 10 seconds), then checks once more so
            // that a job finishing during the last wait still counts.
            for (int i = 0; i < 50 && TrabajosCompletados() <= antes; i++)
            {
                Thread.Sleep(200);
            }
            Assert.True(TrabajosCompletados() > antes);
        }

        [Fact]
        public void TicketDeVenta_SeImprimeAlArchivo()
        {
            // File.Delete does nothing when the file is absent. Deleting first means the length
            // read below comes from this print, and FileInfo.Length throws if nothing was written.
            File.Delete(Archivo);
            new ImpresionServicio().impticket("venta", Lineas(), Total: 55, Efectivo: 100, Tarjeta: 0, Transferencia: 0, cambio: 45, NumeroVenta: 3, NumeroTicket: 7, prueba: true);

            Assert.True(new FileInfo(Archivo).Length > 0);
        }

        [Fact]
        public void NotaComanda_SeImprimeAlArchivo()
        {
            File.Delete(Archivo);
            new ImpresionServicio().ImpNota("nota", Lineas(), Total: 55, NumeroTicket: 7, prueba: true);

            Assert.True(new FileInfo(Archivo).Length > 0);
        }

        [Fact]
        public void ResumenDeVentas_VaALaImpresora()
        {
            int antes = TrabajosCompletados();
            // One product sold, 2 at 15.5, gives the 31 that the summary amounts repeat.
            var vendidos = new List<consDetalleVenta> { new consDetalleVenta { Codigo = "750100", Nombre = "Refresco", Cantidad = 2, Precio = 15.5, Venta = 31 } };
            new ImpresionServicio().imprimirResumen(DateTime.Today, DateTime.Today.AddDays(1), 31, 0, 31, 1, 0, 0, 0, 0, 31, "Ana", 31, 0, 0, vendidos);

            EsperarTrabajoNuevo(antes);
        }

        [Fact]
        public void CorteDeCaja_VaALaImpresora()
        {
            int antes = TrabajosCompletados();
            new ImpresionServicio().imprimirCorte("Ana", "Luis", DateTime.Today.AddHours(7), DateTime.Now, DateTime.Now, 500, 200, 100, 800, 650);

            EsperarTrabajoNuevo(antes);
        }
    }
}
