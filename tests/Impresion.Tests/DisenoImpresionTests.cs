/*
 * Draws each ImpresionTicket page handler (sale ticket, order note, sales summary, cash close-out)
 * once onto a white 400×2000 bitmap and measures where its ink ends, so each test compares the
 * layouts of two inputs instead of matching pixels. Tinta reports the lowest and the rightmost
 * dark pixel, and Lineas and the local builders supply the data each constructor takes. The static
 * constructor writes a blank logo file before any handler runs, but only when the file is missing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Impresion;
using Impresion.ViewModel;
using Xunit;

namespace Impresion.Tests
{
    /// <summary>
    /// The page handlers drawn on a bitmap, as the printer would get them: the layout follows the
    /// input.
    /// </summary>
    public class DisenoImpresionTests
    {
        /// <summary>
        /// Runs once, before the first test of the class uses it, and leaves an existing file
        /// untouched.
        /// </summary>
        static DisenoImpresionTests()
        {
            // The ticket always loads C:\SistemaVentas\logo.png, a relative file name here.
            if (!File.Exists("C:\\SistemaVentas\\logo.png"))
            {
                // A new Bitmap's pixels are transparent, so this logo has no dark pixels of its
                // own for Tinta to count.
                using var logo = new Bitmap(20, 16);
                logo.Save("C:\\SistemaVentas\\logo.png");
            }
        }

        /// <summary>
        /// Columns added by name alone are string columns, so every value here is stored as text.
        /// Each row sells 2 at 15.5 for a total of 31, which is why callers pass 31 × lines as the
        /// total; with 3 lines the codes run 750100, 750101 and 750102.
        /// </summary>
        private static DataTable Lineas(int cantidad)
        {
            // The columns of a ticket line, in the order the program's tables carry them.
            var tabla = new DataTable();
            foreach (var columna in new[] { "IdTicket", "Codigo", "Nombre", "Cantidad", "Precio", "Descuento", "Total", "Movimiento" })
            {
                tabla.Columns.Add(columna);
            }
            for (int i = 0; i < cantidad; i++)
            {
                tabla.Rows.Add(7, "75010" + i, "Refresco " + i, 2, 15.5, 0, 31, "Venta");
            }
            return tabla;
        }

        /// <summary>The lowest and the rightmost inked pixel of a page drawn by the handler.</summary>
        private static (int abajo, int derecha) Tinta(PrintPageEventHandler handler)
        {
            using var pagina = new Bitmap(400, 2000);
            using (var g = Graphics.FromImage(pagina))
            {
                g.Clear(Color.White);
                // The handler is called once, with a null sender and default PageSettings; if it
                // sets HasMorePages, the later pages are neither drawn nor measured.
                handler(null, new PrintPageEventArgs(g, new Rectangle(0, 0, 400, 2000), new Rectangle(0, 0, 400, 2000), new PageSettings()));
            }
            // Both stay -1 when no pixel is dark, so a blank page measures (-1, -1).
            int abajo = -1, derecha = -1;
            for (int y = 0; y < pagina.Height; y++)
            {
                for (int x = 0; x < pagina.Width; x++)
                {
                    // Brightness runs from 0 for black to 1 for white, so grey edge pixels at 0.5
                    // or above are not counted as ink.
                    if (pagina.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        abajo = Math.Max(abajo, y);
                        derecha = Math.Max(derecha, x);
                    }
                }
            }
            return (abajo, derecha);
        }

        /// <summary>
        /// The header puts Negocio, NumVenta, NumTicket and Vendedor at 0 to 3, and the footer sets
        /// every field to -1. The amounts follow the line count: with 2 lines the total is 62 and
        /// the later amount is 100 − 62 = 38. The 3.5 commission is passed every time, so only
        /// conComision differs between the tickets compared.
        /// </summary>
        private static ImpresionTicket Ticket(int lineas, string tamanio, bool conComision = false)
        {
            var encabezado = new EncabezadoViewModel { Logo = -1, Negocio = 0, NumVenta = 1, NumTicket = 2, Vendedor = 3 };
            var pie = new EncabezadoViewModel { Logo = -1, Negocio = -1, NumVenta = -1, NumTicket = -1, Vendedor = -1 };
            return new ImpresionTicket(encabezado, pie, "Abarrotes Lupita", 3, 7, "Ana", Lineas(lineas), 31 * lineas, 100, 0, 0, 100 - 31 * lineas, false, 0, tamanio,
                _conComision: conComision, _comision: 3.5);
        }

        [Fact]
        public void Ticket_MasLineasLlegaMasAbajo_Y58EsMasAngostoQue80()
        {
            var dos = Tinta(Ticket(2, "80").estructuraticket);
            var seis = Tinta(Ticket(6, "80").estructuraticket);
            var angosto = Tinta(Ticket(2, "58").estructuraticket);

            Assert.True(seis.abajo > dos.abajo);
            Assert.True(angosto.derecha < dos.derecha);
        }

        [Fact]
        public void Ticket_ConComisionAgregaRenglones()
        {
            Assert.True(Tinta(Ticket(2, "80", conComision: true).estructuraticket).abajo > Tinta(Ticket(2, "80").estructuraticket).abajo);
        }

        [Fact]
        public void NotaComanda_MasLineasLlegaMasAbajo()
        {
            // The order-note constructor takes no sale number, and its totals are 31 per line: 31
            // for one line and 155 for five.
            var encabezado = new EncabezadoViewModel { Logo = -1, Negocio = 0, NumVenta = -1, NumTicket = 1, Vendedor = 2 };
            var pie = new EncabezadoViewModel { Logo = -1, Negocio = -1, NumVenta = -1, NumTicket = -1, Vendedor = -1 };
            var una = new ImpresionTicket(encabezado, pie, "Abarrotes Lupita", 7, "Ana", Lineas(1), 31);
            var cinco = new ImpresionTicket(encabezado, pie, "Abarrotes Lupita", 7, "Ana", Lineas(5), 155);

            Assert.True(Tinta(cinco.estructuraNotaComanda).abajo > Tinta(una.estructuraNotaComanda).abajo);
        }

        [Fact]
        public void NombreLargo_ElRenglonSiguienteEmpiezaDebajoDeSusDosLineas()
        {
            // After a wrapped name the next row starts below both its lines, whatever its own
            // length, so the totals under it land at the same height.
            DataTable LargoY(string segundo)
            {
                var lineas = Lineas(2);
                // Column 2 is Nombre, given the order in which Lineas adds the columns.
                lineas.Rows[0][2] = "Refresco de cola retornable 2 litros";
                lineas.Rows[1][2] = segundo;
                return lineas;
            }
            var encabezado = new EncabezadoViewModel { Logo = -1, Negocio = 0, NumVenta = -1, NumTicket = 1, Vendedor = 2 };
            var pie = new EncabezadoViewModel { Logo = -1, Negocio = -1, NumVenta = -1, NumTicket = -1, Vendedor = -1 };
            // This local Ticket hides the class's helper of the same name. The values 62 and 38
            // are the total of two lines of 31 and what is left of 100.
            ImpresionTicket Ticket(DataTable lineas) => new ImpresionTicket(encabezado, pie, "Abarrotes Lupita", 3, 7, "Ana", lineas, 62, 100, 0, 0, 38, false, 0, "80");
            ImpresionTicket Nota(DataTable lineas) => new ImpresionTicket(encabezado, pie, "Abarrotes Lupita", 7, "Ana", lineas, 62);

            Assert.Equal(Tinta(Ticket(LargoY("Pan blanco grande de caja")).estructuraticket).abajo, Tinta(Ticket(LargoY("Pan")).estructuraticket).abajo);
            Assert.Equal(Tinta(Nota(LargoY("Pan blanco grande de caja")).estructuraNotaComanda).abajo, Tinta(Nota(LargoY("Pan")).estructuraNotaComanda).abajo);
        }

        [Fact]
        public void Resumen_UnRenglonPorProductoVendido()
        {
            var vendidos = new DataTable();
            foreach (var columna in new[] { "Codigo", "Nombre", "Cantidad", "Venta", "Precio" })
            {
                vendidos.Columns.Add(columna);
            }
            // Clone copies the columns but no rows, and it runs before the loop fills vendidos, so
            // pocos starts empty and then gets a single row.
            var pocos = vendidos.Clone();
            for (int i = 0; i < 8; i++)
            {
                vendidos.Rows.Add("7501" + i, "Pan " + i, 3, 30, 10);
            }
            pocos.Rows.Add("75010", "Pan 0", 3, 30, 10);
            ImpresionTicket Resumen(DataTable datos) => new ImpresionTicket(DateTime.Today, DateTime.Today.AddDays(1), 300, 0, 300, 10, 0, 50, 20, 70, 30, "Ana", 200, 80, 20, datos);

            Assert.True(Tinta(Resumen(vendidos).estructuraResumen).abajo > Tinta(Resumen(pocos).estructuraResumen).abajo);
        }

        [Fact]
        public void Corte_58EsMasAngostoQue80()
        {
            // Only the paper size differs between the two close-outs; the shift starts at 7:00
            // today.
            ImpresionTicket Corte(string tamanio) => new ImpresionTicket("Ana", "Luis", DateTime.Today.AddHours(7), DateTime.Now, DateTime.Now, 500, 200, 100, 800, 650, tamanio);

            Assert.True(Tinta(Corte("58").estructuraCorte).derecha < Tinta(Corte("80").estructuraCorte).derecha);
        }
    }
}
