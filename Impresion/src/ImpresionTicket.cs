/*
 * Draws point-of-sale printouts with System.Drawing: a sale ticket, an order note, a sales summary
 * and a cash cut, each scaled to the paper width held as text in tamanio_imp. A caller builds an
 * instance with the constructor whose parameters match the printout, then calls the matching
 * imprimir method. That method creates a PrintDocument, optionally sends its output to a file, and
 * attaches one estructura handler to PrintPage. The handlers read nothing but the fields, so using
 * a constructor that leaves a needed field unset makes the handler throw or print zeros. Every
 * coordinate and font size is a base value for width 80, multiplied by the width and
 * integer-divided by 80.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Impresion.ViewModel;

namespace Impresion
{
    public class ImpresionTicket
    {
        /// <summary>
        /// Slot layout for the block above the product list. Each of Logo, Negocio, NumVenta,
        /// NumTicket and Vendedor is either -1, which omits that element, or a slot number that
        /// sets its vertical position. estructuraticket and estructuraNotaComanda read it, and both
        /// need it to be non-null.
        /// </summary>
        private EncabezadoViewModel encabezado;
        /// <summary>
        /// The same slot layout, applied to the block drawn after the body. Its slot positions
        /// count from the end of the body rather than from the top of the page.
        /// </summary>
        private EncabezadoViewModel pie;
        /// <summary>
        /// Drawn in both the header and the footer. Its length also moves the text's x position,
        /// and a name longer than 11 characters gets a box twice as tall so it can wrap.
        /// </summary>
        private string NombreNegocio;
        private string nombreUsuario;
        /// <summary>
        /// Paper width as text, parsed with int.Parse at every use. A null value (parameterless
        /// constructor) or non-numeric text makes a handler throw before it draws anything. Every
        /// handler except estructuraCorte also builds a font of size tamaniolinea - 7, so widths
        /// below 46 fail in the Font constructor: 14*45/80 = 7, and 7 - 7 = 0.
        /// </summary>
        private string tamanio_imp;
        /// <summary>
        /// Both numbers are printed with double.ToString, so whole values print without decimals.
        /// </summary>
        private double numeroVenta;
        private double numeroTicket;
        /// <summary>
        /// Grand total of the sale. The commission block adds the card commission to it only for
        /// display; the field itself is not changed.
        /// </summary>
        private double Total;
        private double Efectivo;
        /// <summary>
        /// Card amount, printed on its own line. It is also the base for the commission: Tarjeta *
        /// Comision / 100.
        /// </summary>
        private double Tarjeta;
        private double Transferencia;
        private double Cambio;
        private bool MercadoPago;
        /// <summary>
        /// Gates only the three points-balance lines near the end of the ticket; the BRPoints money
        /// line uses puntosPesos and is drawn whatever this flag holds.
        /// </summary>
        private bool brpoints = false;
        private double puntosUtilizados = 0;
        private double puntosAcumulados = 0;
        private double saldoPuntos = 0;
        private double puntosPesos = 0;
        /// <summary>
        /// Row source for the product tables. The ticket and note read columns 2, 3, 4 and 6; the
        /// summary reads columns 0, 1 and 3. A table with fewer columns makes the row indexer
        /// throw, and a null table throws at data.Rows.
        /// </summary>
        private DataTable data;
        /// <summary>
        /// Printed only when MercadoPago is true.
        /// </summary>
        private int IdMercadoPago;
        /// <summary>
        /// Reimpresion adds a REIMPRESION line above the product table; EsCopia adds COPIA CLIENTE
        /// after the date line.
        /// </summary>
        private bool Reimpresion;
        private bool EsCopia;
        /// <summary>
        /// When true, the ticket adds three commission lines. Comision is a percentage, so 3 means
        /// 3 %.
        /// </summary>
        private bool ConComision;
        private string Vendedor;
        private string Autorizador;
        /// <summary>
        /// FechaApertura, FechaCorte and FechaImp feed the cash cut; FechaInicio and FechaHasta
        /// feed the summary.
        /// </summary>
        private DateTime FechaApertura;
        private DateTime FechaCorte;
        private DateTime FechaImp;
        private DateTime FechaInicio;
        private DateTime FechaHasta;
        private double VentasReales;
        private double VentaImporte;
        private double VentaGeneral;
        private double VentaEfectivo;
        /// <summary>
        /// Printed rounded to two decimals; the stored value stays unrounded.
        /// </summary>
        private double TicketPromedio;
        private int Transacciones;
        private double PagoImportes;
        private double PagoProveedores;
        private double PagoDeCaja;
        private double PagoTotales;
        private double Comision;
        /// <summary>
        /// Leaves tamanio_imp and all reference fields null, so every estructura handler throws at
        /// its first int.Parse. Only abrirCajon, which reads no fields, works on such an instance.
        /// </summary>
        public ImpresionTicket()
        {
        }
        /// <summary>
        /// Sets every field estructuraResumen reads, so this instance goes with imprimirResumen.
        /// _data should carry the product in column 0, the quantity in column 1 and the total in
        /// column 3.
        /// </summary>
        public ImpresionTicket(DateTime _FechaInicio, DateTime _FechaHasta, double _VentasReales, double _VentaImporte, double _VentaGeneral, int _Transacciones, double _PagoImportes, double _PagoProveedores, double _PagoDeCaja, double _PagoTotales, double _TicketPromedio, string _nombreUsuario, double _Efectivo, double _Tarjeta, double _Transferencia, DataTable _data, string _tamanio_imp = "80")
        {
            this.FechaInicio = _FechaInicio;
            this.FechaHasta = _FechaHasta;
            this.VentasReales = _VentasReales;
            this.VentaImporte = _VentaImporte;
            this.VentaGeneral = _VentaGeneral;
            this.Transacciones = _Transacciones;
            this.PagoImportes = _PagoImportes;
            this.PagoProveedores = _PagoProveedores;
            this.PagoDeCaja = _PagoDeCaja;
            this.PagoTotales = _PagoTotales;
            this.TicketPromedio = _TicketPromedio;
            this.nombreUsuario = _nombreUsuario;
            this.Efectivo = _Efectivo;
            this.Tarjeta = _Tarjeta;
            this.Transferencia = _Transferencia;
            this.tamanio_imp = _tamanio_imp;
            this.data = _data;
        }
        /// <summary>
        /// Sets every field estructuraCorte reads, but no header, footer or DataTable, so the other
        /// handlers throw on this instance. _Efectivo is printed as cash in the drawer and
        /// ventaEfectivo as cash sales; they are two separate values.
        /// </summary>
        public ImpresionTicket(string _Vendedor, string _Autorizador, DateTime _FechaApertura, DateTime _FechaCorte, DateTime _FechaImp, double _Efectivo, double _Tarjeta, double _Transferencia, double _VentasReales, double ventaEfectivo, string _tamanio_imp = "80")
        {
            this.Vendedor = _Vendedor;
            this.Autorizador = _Autorizador;
            this.FechaApertura = _FechaApertura;
            this.FechaCorte = _FechaCorte;
            this.FechaImp = _FechaImp;
            this.tamanio_imp = _tamanio_imp;
            this.Efectivo = _Efectivo;
            this.Tarjeta = _Tarjeta;
            this.Transferencia = _Transferencia;
            this.VentasReales = _VentasReales;
            this.VentaEfectivo = ventaEfectivo;
        }

        /// <summary>
        /// Sets every field estructuraticket reads. The trailing optional parameters default to a
        /// normal print with no copy mark, no commission and no points block; puntosPesos still
        /// prints, as 0.
        /// </summary>
        public ImpresionTicket(EncabezadoViewModel _encabezado, EncabezadoViewModel _pie, string _NombreNegocio, double _numeroVenta, double _numeroTicket, string _nombreUsuario, DataTable _data, double _Total, double _Efectivo, double _Tarjeta, double _Transferencia, double _Cambio, bool _MercadoPago, int _IdMercadoPago, string _tamanio_imp = "80", bool _reimpresion = false, bool _esCopia = false, bool _conComision = false, double _comision = 0, bool _brpoints = false, double _puntosAcumulados = 0, double _puntosUtilizados = 0, double _saldoPuntos = 0, double _puntosPesos = 0)
        {
            this.encabezado = _encabezado;
            this.pie = _pie;
            this.data = _data;
            this.NombreNegocio = _NombreNegocio;
            this.nombreUsuario = _nombreUsuario;
            this.tamanio_imp = _tamanio_imp;
            this.numeroVenta = _numeroVenta;
            this.numeroTicket = _numeroTicket;
            this.Total = _Total;
            this.Efectivo = _Efectivo;
            this.Tarjeta = _Tarjeta;
            this.Transferencia = _Transferencia;
            this.Cambio = _Cambio;
            this.MercadoPago = _MercadoPago;
            this.IdMercadoPago = _IdMercadoPago;
            this.Reimpresion = _reimpresion;
            this.EsCopia = _esCopia;
            this.ConComision = _conComision;
            this.Comision = _comision;
            this.puntosAcumulados = _puntosAcumulados;
            this.puntosUtilizados = _puntosUtilizados;
            this.brpoints = _brpoints;
            this.saldoPuntos = _saldoPuntos;
            this.puntosPesos = _puntosPesos;
        }

        /// <summary>
        /// Sets every field estructuraNotaComanda reads. numeroVenta and the payment fields stay 0.
        /// </summary>
        public ImpresionTicket(EncabezadoViewModel _encabezado, EncabezadoViewModel _pie, string _NombreNegocio, double _numeroTicket, string _nombreUsuario, DataTable _data, double _Total, string _tamanio_imp = "80")
        {
            this.encabezado = _encabezado;
            this.pie = _pie;
            this.data = _data;
            this.NombreNegocio = _NombreNegocio;
            this.nombreUsuario = _nombreUsuario;
            this.tamanio_imp = _tamanio_imp;
            this.numeroTicket = _numeroTicket;
            this.Total = _Total;
        }

        /// <summary>
        /// Sends a job to the default printer through a PrintDocument that has no PrintPage
        /// handler, so nothing is drawn on the page. It reads none of the instance fields.
        /// </summary>
        public void abrirCajon()
        {
            PrintDocument imprimir = new PrintDocument();
            imprimir.Print();
        }

        /// <summary>
        /// Prints the sale ticket through estructuraticket. When prueba is true, PrintToFile and
        /// PrintFileName send the driver output to ruta instead of paper; when it is false, ruta is
        /// ignored. The handler never sets HasMorePages, so each job is exactly one page however
        /// many rows data holds.
        /// </summary>
        public void imprimirTicket(bool prueba, String ruta)
        {
            PrintDocument doc_imprimir = new PrintDocument();
            PrinterSettings Configuraciones_impresion = new PrinterSettings();
            if (prueba)
            {
                Configuraciones_impresion.PrintToFile = true;
                Configuraciones_impresion.PrintFileName = ruta;
            }
            doc_imprimir.PrinterSettings = Configuraciones_impresion;
            // The handler must be attached before Print, because Print raises PrintPage during the
            // call.
            doc_imprimir.PrintPage += new PrintPageEventHandler(this.estructuraticket);
            doc_imprimir.Print();
        }

        /// <summary>
        /// Same flow as imprimirTicket, but the page comes from estructuraNotaComanda, so the
        /// instance should come from the constructor that takes no payment values.
        /// </summary>
        public void imprimirNotaComanda(bool prueba, string ruta)
        {
            PrintDocument doc_imprimir = new PrintDocument();
            PrinterSettings Configuraciones_impresion = new PrinterSettings();
            if (prueba)
            {
                Configuraciones_impresion.PrintToFile = true;
                Configuraciones_impresion.PrintFileName = ruta;
            }
            doc_imprimir.PrinterSettings = Configuraciones_impresion;
            doc_imprimir.PrintPage += new PrintPageEventHandler(this.estructuraNotaComanda);
            doc_imprimir.Print();
        }

        /// <summary>
        /// Same flow as imprimirTicket with estructuraCorte. It needs the instance built by the
        /// constructor that takes _Vendedor and _Autorizador.
        /// </summary>
        public void imprimirCorte(bool prueba, String ruta)
        {
            PrintDocument doc_imprimir = new PrintDocument();
            PrinterSettings Configuraciones_impresion = new PrinterSettings();
            if (prueba)
            {
                Configuraciones_impresion.PrintToFile = true;
                Configuraciones_impresion.PrintFileName = ruta;
            }
            doc_imprimir.PrinterSettings = Configuraciones_impresion;
            doc_imprimir.PrintPage += new PrintPageEventHandler(this.estructuraCorte);
            doc_imprimir.Print();
        }

        /// <summary>
        /// Same flow as imprimirTicket with estructuraResumen. It needs the instance built by the
        /// constructor that takes the report date range.
        /// </summary>
        public void imprimirResumen(bool prueba, String ruta)
        {
            PrintDocument doc_imprimir = new PrintDocument();
            PrinterSettings Configuraciones_impresion = new PrinterSettings();
            if (prueba)
            {
                Configuraciones_impresion.PrintToFile = true;
                Configuraciones_impresion.PrintFileName = ruta;
            }
            doc_imprimir.PrinterSettings = Configuraciones_impresion;
            doc_imprimir.PrintPage += new PrintPageEventHandler(this.estructuraResumen);
            doc_imprimir.Print();
        }


        /// <summary>
        /// Draws one ticket page from top to bottom. First come the header slots and a separator,
        /// then an optional REIMPRESION line and the product table. Next come the total, optional
        /// commission lines, the payment lines, an optional Mercado Pago line, the date, an
        /// optional copy mark and optional points lines, and last the footer slots. posY is the
        /// running cursor: most lines advance it by sizeY before drawing.
        /// </summary>
        public void estructuraticket(object sender, PrintPageEventArgs e)
        {
            string size = tamanio_imp;
            var imprimir = encabezado;
            // Writes the header's Vendedor slot to the console. Because it dereferences
            // encabezado, a null header fails here, before anything is drawn.
            Console.WriteLine(imprimir.Vendedor.ToString());
            Console.WriteLine("Prueba de consola");
            var imprimirPie = pie;
            // Base line size. At width 80 it is 14, which gives the three fonts 12, 9 and 7
            // points. At width 58 it is 812/80 = 10, which gives 8, 5 and 3.
            int tamaniolinea = (14 * int.Parse(size)) / 80;

            Font fuente = new Font("arial", tamaniolinea - 2);
            Font fuente1 = new Font("arial", tamaniolinea - 5);
            Font fuente2 = new Font("arial", tamaniolinea - 7);

            // Top margin of 5 px. Header slot 0 starts here.
            int posY = 5;
            int saltolinea = 20;
            int mayorstring = 0;
            int imagenX = (200 * int.Parse(size)) / 80;
            int imagenY = (160 * int.Parse(size)) / 80;
            int sizeX = (340 * int.Parse(size)) / 80;
            // Line height. At width 80 it is 20; at width 58 it is 1160/80 = 14, because the 0.5
            // is dropped.
            int sizeY = (saltolinea * int.Parse(size)) / 80;
            // Vertical shift applied to elements placed after the logo. At width 80 it is 140,
            // which is smaller than the image height imagenY of 160.
            int ajusteyimagen = (140 * int.Parse(size)) / 80;
            // The logo is loaded before the slot checks, so the file must exist even when neither
            // the header nor the footer shows a logo; a missing file throws here.
            Image _image = Image.FromFile("C:\\SistemaVentas\\logo.png");

            // Reused as the y of each header element in turn. mayorstring keeps the lowest y
            // reached, and the body starts there.
            int posicionencabezadoymax = 0;
            if (imprimir.Logo != -1)
            {
                int ajustexImagen = (35 * int.Parse(size)) / 80;
                // Logo slot n puts the image top at 5 + n*sizeY. At width 80, slot 0 draws a
                // 200x160 image at x 35 and y 5.
                posicionencabezadoymax = posY + sizeY * imprimir.Logo;
                e.Graphics.DrawImage(_image, new Rectangle(ajustexImagen, posicionencabezadoymax, imagenX, imagenY));
                if (mayorstring < posicionencabezadoymax)
                {
                    // Records the image top plus ajusteyimagen rather than plus the full image
                    // height; the first line below then adds sizeY.
                    mayorstring = posicionencabezadoymax + ajusteyimagen;
                }
            }
            if (imprimir.Negocio != -1)
            {
                // Only elements with a higher slot number than the logo are shifted down by
                // ajusteyimagen. At width 80, with Logo 0 and Negocio 1, the name goes to 5 + 140
                // + 20 = 165, exactly where the image ends. An equal or lower slot number gets no
                // shift and lands on or above the image.
                if (imprimir.Logo < imprimir.Negocio && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + imprimir.Negocio * sizeY;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.Negocio;
                }
                // Horizontal offset that shrinks as the name grows. At width 80, a 9-character
                // name gets (30 - 9)*80/80 = 21. At width 58, it gets (21 - 9)*58/80 = 8, because
                // 30*58/80 truncates to 21.
                int ajustexNombrenegocio = ((((30 * int.Parse(size)) / 80) - NombreNegocio.Length) * int.Parse(size)) / 80;
                int sizeynombre = sizeY;
                // Names over 11 characters get two lines of height so DrawString can wrap them
                // inside the box.
                if (NombreNegocio.Length > 11)
                {
                    sizeynombre += sizeY;
                }
                e.Graphics.DrawString(NombreNegocio, fuente, Brushes.Black, new RectangleF(ajustexNombrenegocio, posicionencabezadoymax, sizeX, sizeynombre));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                // Only the name adds its own height to mayorstring; the other elements record just
                // their top. With Logo 0, Negocio 1, NumTicket 2 and Vendedor 3 at width 80,
                // mayorstring goes 145, 165 then 185, stays 185, then becomes 205. The separator
                // below then lands at 225, right under the Vendedor line.
                mayorstring += sizeynombre;
            }
            // NumVenta, NumTicket and Vendedor repeat the slot rule used for the name: an extra
            // shift only when the slot is below the logo.
            if (imprimir.NumVenta != -1)
            {
                if (imprimir.Logo < imprimir.NumVenta && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimir.NumVenta;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.NumVenta;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                // The spaces inside the label push the number toward the right of the sizeX-wide
                // box.
                e.Graphics.DrawString("Venta                                  N° " + numeroVenta.ToString(), fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            if (imprimir.NumTicket != -1)
            {
                if (imprimir.Logo < imprimir.NumTicket && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimir.NumTicket;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.NumTicket;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                e.Graphics.DrawString("Ticket de compra                N° " + numeroTicket.ToString(), fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            if (imprimir.Vendedor != -1)
            {
                if (imprimir.Logo < imprimir.Vendedor && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimir.Vendedor;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.Vendedor;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                e.Graphics.DrawString("Vendedor:  " + nombreUsuario, fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            // The body starts at the lowest header position. If every slot is -1, mayorstring
            // stays 0 and the separator is drawn at y = sizeY.
            posY = mayorstring;
            // x of the column header text, 110 at width 80. It is drawn on the same y as the word
            // Producto.
            int ajustexcolumnas = (110 * int.Parse(size)) / 80;

            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));

            if (Reimpresion)
            {
                e.Graphics.DrawString("REIMPRESION", fuente, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            }
            e.Graphics.DrawString("Producto", fuente2, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(" || CANT || PRECIO || SUBTOTAL ", fuente2, Brushes.Black, new RectangleF(ajustexcolumnas, posY, sizeX, sizeY));
            // Starting at sizeY places the first product row one line below the column header.
            int altoAnterior = sizeY;
            foreach (DataRow row in data.Rows)
            {
                int altoRenglon = sizeY;
                // At width 80 the name box is 125 wide at x 0. Quantity, price and subtotal start
                // at x 130, 170 and 230, and each box is 54 wide.
                int sizexproducto = (125 * int.Parse(size)) / 80;
                int tamPrecios = (54 * int.Parse(size)) / 80;
                int cantidadcoltam = (130 * int.Parse(size)) / 80;
                int preciocoltam = (170 * int.Parse(size)) / 80;
                int ventacoltam = (230 * int.Parse(size)) / 80;

                // Names of 22 or more characters get 10 extra pixels, not scaled by width, so a
                // wrapped second line fits. The next row moves down by the same amount through
                // altoAnterior.
                if (row[2].ToString().Length >= 22)
                {
                    altoRenglon += 10;
                }
                // posY is advanced by the previous row's height, so each row starts below the
                // previous one however tall that one was.
                e.Graphics.DrawString(row[2].ToString(), fuente2, Brushes.Black, new RectangleF(0, posY += altoAnterior, sizexproducto, altoRenglon));
                // Quantity, price and subtotal come from columns 3, 4 and 6 and are printed as
                // their ToString text. Price and subtotal get a "$" prefix.
                e.Graphics.DrawString(row[3].ToString(), fuente2, Brushes.Black, new RectangleF(cantidadcoltam, posY, tamPrecios, altoRenglon));
                e.Graphics.DrawString("$" + row[4].ToString(), fuente2, Brushes.Black, new RectangleF(preciocoltam, posY, tamPrecios, altoRenglon));
                e.Graphics.DrawString("$" + row[6].ToString(), fuente2, Brushes.Black, new RectangleF(ventacoltam, posY, tamPrecios, altoRenglon));
                altoAnterior = altoRenglon;

            }
            // Drawing a single space only advances posY and leaves a blank line.
            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Total de venta.............................$" + Total.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));

            // Example: Tarjeta 500, Comision 3 and Total 1000 print "Comision del 3% por tarjeta",
            // then $15, then $1015. Only the card share is charged.
            if (ConComision)
            {
                e.Graphics.DrawString(string.Format("Comision del {0}% por tarjeta", Comision), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
                e.Graphics.DrawString("Comision tarjeta..........................$" + (Tarjeta * (Comision / 100)).ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
                e.Graphics.DrawString("Total de venta comisión..............$" + (Total + (Tarjeta * (Comision / 100))).ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
                e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            }

            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // The payment lines are printed as stored; nothing here checks that they add up to
            // Total or derives Cambio.
            e.Graphics.DrawString("Efectivo........................................$" + Efectivo.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Tarjeta.........................................$" + Tarjeta.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Transferencia...............................$" + Transferencia.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Printed on every ticket, even when brpoints is false.
            e.Graphics.DrawString("BRPoints...............................$" + puntosPesos.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Cambio........................................$" + Cambio.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            if (MercadoPago)
            {
                e.Graphics.DrawString("Mercado Pago                " + IdMercadoPago.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            }
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // DateTime.Now is read when the page is drawn, in the current culture's format. A
            // reprint therefore shows the reprint time, not the time of the sale.
            e.Graphics.DrawString("Fecha:  " + DateTime.Now.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            if (EsCopia)
            {
                e.Graphics.DrawString("COPIA CLIENTE", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            }

            if (brpoints)
            {
                // Points values are printed as stored; none is computed from another here.
                e.Graphics.DrawString("Puntos acumulados........................BRP: " + puntosAcumulados.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
                e.Graphics.DrawString("Puntos utilizados............................BRP: " + puntosUtilizados.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
                e.Graphics.DrawString("Saldo en puntos.............................BRP: " + saldoPuntos.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            }

            // The footer's slot 0 starts one line below the last body line, and footer slots are
            // measured from there.
            posY += sizeY;
            //Pie

            if (imprimirPie.Logo != -1)
            {
                int ajustexImagen = (35 * int.Parse(size)) / 80;
                posicionencabezadoymax = posY + sizeY * imprimirPie.Logo;
                // The footer logo uses the same image and size as the header logo, but mayorstring
                // is set to the image top without ajusteyimagen.
                e.Graphics.DrawImage(_image, new Rectangle(ajustexImagen, posicionencabezadoymax, imagenX, imagenY));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
            }
            if (imprimirPie.Negocio != -1)
            {
                // Same shift rule as in the header: only footer elements with a higher slot number
                // than the footer logo are pushed below the image.
                if (imprimirPie.Logo < imprimirPie.Negocio && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + imprimirPie.Negocio * sizeY;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.Negocio;
                }
                // Same centring formula as in the header, so the name gets the same x in both
                // blocks.
                int ajustexNombrenegocio = ((((30 * int.Parse(size)) / 80) - NombreNegocio.Length) * int.Parse(size)) / 80;
                int sizeynombre = sizeY;
                if (NombreNegocio.Length > 11)
                {
                    sizeynombre += sizeY;
                }
                e.Graphics.DrawString(NombreNegocio, fuente, Brushes.Black, new RectangleF(ajustexNombrenegocio, posicionencabezadoymax, sizeX, sizeynombre));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
            }
            if (imprimirPie.NumVenta != -1)
            {
                if (imprimirPie.Logo < imprimirPie.NumVenta && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimirPie.NumVenta;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.NumVenta;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                // NumVenta prints numeroVenta, which is 0 on instances from the short constructor.
                e.Graphics.DrawString("Venta                                  N° " + numeroVenta.ToString(), fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            if (imprimirPie.NumTicket != -1)
            {
                if (imprimirPie.Logo < imprimirPie.NumTicket && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimirPie.NumTicket;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.NumTicket;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                // This label has fewer spaces than the header version, so the number sits further
                // left.
                e.Graphics.DrawString("Ticket de compra         N° " + numeroTicket.ToString(), fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            if (imprimirPie.Vendedor != -1)
            {
                if (imprimirPie.Logo < imprimirPie.Vendedor && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimirPie.Vendedor;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.Vendedor;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                // Vendedor prints nombreUsuario here as well.
                e.Graphics.DrawString("Vendedor:  " + nombreUsuario, fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
        }
        /// <summary>
        /// Draws a one-page order note using the ticket's header, table and footer layout, with
        /// only the NumTicket and Vendedor slots besides the logo and name. It prints a NOTA
        /// heading, the product rows, Total, the date and a line stating that it is not a payment
        /// receipt. The number is labelled Cuenta and comes from numeroTicket. NumVenta slots are
        /// ignored in both the header and the footer. Each header and footer slot, the scaling
        /// rules and the failure modes behave as in estructuraticket.
        /// </summary>
        public void estructuraNotaComanda(object sender, PrintPageEventArgs e)
        {
            string size = tamanio_imp;
            var imprimir = encabezado;
            Console.WriteLine(imprimir.Vendedor.ToString());
            Console.WriteLine("Prueba de consola");
            var imprimirPie = pie;
            int tamaniolinea = (14 * int.Parse(size)) / 80;

            Font fuente = new Font("arial", tamaniolinea - 2);
            Font fuente1 = new Font("arial", tamaniolinea - 5);
            Font fuente2 = new Font("arial", tamaniolinea - 7);

            int posY = 5;
            int saltolinea = 20;
            int mayorstring = 0;
            int imagenX = (200 * int.Parse(size)) / 80;
            int imagenY = (160 * int.Parse(size)) / 80;
            int sizeX = (340 * int.Parse(size)) / 80;
            int sizeY = (saltolinea * int.Parse(size)) / 80;
            int ajusteyimagen = (140 * int.Parse(size)) / 80;
            // As in the ticket, the logo file must exist even if no slot shows a logo.
            Image _image = Image.FromFile("C:\\SistemaVentas\\logo.png");

            int posicionencabezadoymax = 0;
            if (imprimir.Logo != -1)
            {
                int ajustexImagen = (35 * int.Parse(size)) / 80;
                posicionencabezadoymax = posY + sizeY * imprimir.Logo;
                e.Graphics.DrawImage(_image, new Rectangle(ajustexImagen, posicionencabezadoymax, imagenX, imagenY));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax + ajusteyimagen;
                }
            }
            if (imprimir.Negocio != -1)
            {
                if (imprimir.Logo < imprimir.Negocio && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + imprimir.Negocio * sizeY;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.Negocio;
                }
                int ajustexNombrenegocio = ((((30 * int.Parse(size)) / 80) - NombreNegocio.Length) * int.Parse(size)) / 80;
                int sizeynombre = sizeY;
                if (NombreNegocio.Length > 11)
                {
                    sizeynombre += sizeY;
                }
                e.Graphics.DrawString(NombreNegocio, fuente, Brushes.Black, new RectangleF(ajustexNombrenegocio, posicionencabezadoymax, sizeX, sizeynombre));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                mayorstring += sizeynombre;
            }
            // No NumVenta branch exists here, so that slot value has no effect on the note.
            if (imprimir.NumTicket != -1)
            {
                if (imprimir.Logo < imprimir.NumTicket && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimir.NumTicket;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.NumTicket;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                e.Graphics.DrawString("Cuenta                N° " + numeroTicket.ToString(), fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            if (imprimir.Vendedor != -1)
            {
                if (imprimir.Logo < imprimir.Vendedor && imprimir.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimir.Vendedor;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimir.Vendedor;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                e.Graphics.DrawString("Vendedor:  " + nombreUsuario, fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            posY = mayorstring;
            int ajustexcolumnas = (110 * int.Parse(size)) / 80;

            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Printed in the largest font, one line below the separator.
            e.Graphics.DrawString("NOTA", fuente, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Producto", fuente2, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(" || CANT || PRECIO || SUBTOTAL ", fuente2, Brushes.Black, new RectangleF(ajustexcolumnas, posY, sizeX, sizeY));
            int altoAnterior = sizeY;
            foreach (DataRow row in data.Rows)
            {
                int altoRenglon = sizeY;
                int sizexproducto = (125 * int.Parse(size)) / 80;
                int tamPrecios = (54 * int.Parse(size)) / 80;
                int cantidadcoltam = (130 * int.Parse(size)) / 80;
                int preciocoltam = (170 * int.Parse(size)) / 80;
                int ventacoltam = (230 * int.Parse(size)) / 80;

                // Same 22-character rule as the ticket: taller rows push the following row down
                // through altoAnterior.
                if (row[2].ToString().Length >= 22)
                {
                    altoRenglon += 10;
                }
                e.Graphics.DrawString(row[2].ToString(), fuente2, Brushes.Black, new RectangleF(0, posY += altoAnterior, sizexproducto, altoRenglon));
                e.Graphics.DrawString(row[3].ToString(), fuente2, Brushes.Black, new RectangleF(cantidadcoltam, posY, tamPrecios, altoRenglon));
                e.Graphics.DrawString("$" + row[4].ToString(), fuente2, Brushes.Black, new RectangleF(preciocoltam, posY, tamPrecios, altoRenglon));
                e.Graphics.DrawString("$" + row[6].ToString(), fuente2, Brushes.Black, new RectangleF(ventacoltam, posY, tamPrecios, altoRenglon));
                altoAnterior = altoRenglon;

            }
            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Total is the only amount line on the note; payment fields are not read.
            e.Graphics.DrawString("Total.............................$" + Total.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Fecha:  " + DateTime.Now.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Always drawn, after the date.
            e.Graphics.DrawString("ESTE NO ES UN COMPROBANTE DE PAGO", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));

            // Footer slots are measured from one line below the closing text.
            posY += sizeY;
            //Pie

            if (imprimirPie.Logo != -1)
            {
                int ajustexImagen = (35 * int.Parse(size)) / 80;
                posicionencabezadoymax = posY + sizeY * imprimirPie.Logo;
                e.Graphics.DrawImage(_image, new Rectangle(ajustexImagen, posicionencabezadoymax, imagenX, imagenY));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
            }
            if (imprimirPie.Negocio != -1)
            {
                if (imprimirPie.Logo < imprimirPie.Negocio && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + imprimirPie.Negocio * sizeY;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.Negocio;
                }
                int ajustexNombrenegocio = ((((30 * int.Parse(size)) / 80) - NombreNegocio.Length) * int.Parse(size)) / 80;
                int sizeynombre = sizeY;
                if (NombreNegocio.Length > 11)
                {
                    sizeynombre += sizeY;
                }
                // The footer name uses the same x formula and doubled height as the header name.
                e.Graphics.DrawString(NombreNegocio, fuente, Brushes.Black, new RectangleF(ajustexNombrenegocio, posicionencabezadoymax, sizeX, sizeynombre));
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
            }
            if (imprimirPie.NumTicket != -1)
            {
                if (imprimirPie.Logo < imprimirPie.NumTicket && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimirPie.NumTicket;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.NumTicket;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                // The footer number uses the shorter label spacing.
                e.Graphics.DrawString("Cuenta         N° " + numeroTicket.ToString(), fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
            if (imprimirPie.Vendedor != -1)
            {
                if (imprimirPie.Logo < imprimirPie.Vendedor && imprimirPie.Logo != -1)
                {
                    posicionencabezadoymax = posY + ajusteyimagen + sizeY * imprimirPie.Vendedor;
                }
                else
                {
                    posicionencabezadoymax = posY + sizeY * imprimirPie.Vendedor;
                }
                if (mayorstring < posicionencabezadoymax)
                {
                    mayorstring = posicionencabezadoymax;
                }
                e.Graphics.DrawString("Vendedor:  " + nombreUsuario, fuente1, Brushes.Black, new RectangleF(0, posicionencabezadoymax, sizeX, sizeY));
            }
        }

        /// <summary>
        /// Draws a one-page sales report. It shows the logo at the top, a title, the date range,
        /// one line per DataTable row, the sales and payment totals, the transaction count and
        /// average, outflow amounts, the print time and the user. It uses no header or footer
        /// slots, and the logo is always drawn.
        /// </summary>
        public void estructuraResumen(object sender, PrintPageEventArgs e)
        {
            string size = tamanio_imp;
            int tamaniolinea = (14 * int.Parse(size)) / 80;
            Font fuente = new Font("arial", tamaniolinea - 2);
            Font fuente1 = new Font("arial", tamaniolinea - 5);
            Font fuente2 = new Font("arial", tamaniolinea - 7);

            int posY = 5;
            int saltolinea = 20;
            int mayorstring = 0;
            int imagenX = (200 * int.Parse(size)) / 80;
            int imagenY = (160 * int.Parse(size)) / 80;
            int sizeX = (340 * int.Parse(size)) / 80;
            int sizeY = (saltolinea * int.Parse(size)) / 80;
            // The logo file must exist, because this report always draws it.
            Image fotologo = Image.FromFile("C:\\SistemaVentas\\logo.png");
            int ajustexventa = (65 * int.Parse(size)) / 80;
            int ajustexLogo = (45 * int.Parse(size)) / 80;
            // mayorstring is still 0, so the logo sits at y 0 and the 5 px margin set above is not
            // used.
            posY = mayorstring;
            e.Graphics.DrawImage(fotologo, new Rectangle(ajustexLogo, posY, imagenX, imagenY));
            // The title goes directly under the image: y = imagenY, which is 160 at width 80, and
            // x 65.
            e.Graphics.DrawString("Reporte de venta", fuente, Brushes.Black, new RectangleF(ajustexventa, posY += imagenY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Fecha de reporte", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("De: " + FechaInicio.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Hasta: " + FechaHasta.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // A single string whose spaces line the labels up over the row columns below.
            e.Graphics.DrawString("Producto                       || CANT     || Venta total ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            foreach (DataRow row in data.Rows)
            {
                // At width 80 the product box is 98 wide, quantity starts at x 155 and the total
                // at x 225. Every row is one sizeY tall, so long names are not given extra height
                // as on the ticket.
                int sizexproducto = (98 * int.Parse(size)) / 80;
                int tamPrecios = (54 * int.Parse(size)) / 80;
                int cantidadcoltam = (155 * int.Parse(size)) / 80;
                int ventacoltam = (225 * int.Parse(size)) / 80;
                // Reads columns 0, 1 and 3; column 2 is skipped.
                e.Graphics.DrawString(row[0].ToString(), fuente2, Brushes.Black, new RectangleF(0, posY += sizeY, sizexproducto, sizeY));
                e.Graphics.DrawString(row[1].ToString(), fuente2, Brushes.Black, new RectangleF(cantidadcoltam, posY, tamPrecios, sizeY));
                e.Graphics.DrawString("$" + row[3].ToString(), fuente2, Brushes.Black, new RectangleF(ventacoltam, posY, tamPrecios, sizeY));
            }
            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // The three sales figures are printed as passed in; nothing checks how they relate to
            // each other.
            e.Graphics.DrawString("Venta real.............................$" + VentasReales.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Venta importe.......................$" + VentaImporte.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Total de venta.......................$" + VentaGeneral.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(" ", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Efectivo....................................$" + Efectivo.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Tarjeta.....................................$" + Tarjeta.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Transferencia...........................$" + Transferencia.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Total de transacciones: " + Transacciones.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Math.Round with two digits uses its default midpoint rule, which rounds halves to
            // even.
            e.Graphics.DrawString("Ticket promedio......................$" + Math.Round(TicketPromedio, 2).ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Pago de importes....................$" + PagoImportes.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Pago a proveedores................$" + PagoProveedores.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Pagos de caja..........................$" + PagoDeCaja.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Printed as passed in, not summed from the three lines above.
            e.Graphics.DrawString("Pagos totales...........................$" + PagoTotales.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Print time from DateTime.Now, followed by the user name given to the constructor.
            e.Graphics.DrawString("Fecha de impresión: " + DateTime.Now.ToString(), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Imprimió:  " + nombreUsuario, fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
        }
        /// <summary>
        /// Draws a one-page cash-cut text with no logo, slots or DataTable. It prints the title,
        /// the seller and the authorizer, cash in the drawer, the cash, card, transfer and total
        /// sales figures, and the opening, cut and print dates, with separators between groups. It
        /// needs only the fonts of size tamaniolinea - 2 and - 5, so widths down to 35 still give a
        /// positive size: 14*35/80 = 6.
        /// </summary>
        public void estructuraCorte(object sender, PrintPageEventArgs e)
        {
            int tamaniolinea = (14 * int.Parse(tamanio_imp)) / 80;
            Font fuente = new Font("arial", tamaniolinea - 2);
            Font fuente1 = new Font("arial", tamaniolinea - 5);

            int posY = 5;
            int saltolinea = 20;
            // The box width base is 640 instead of the 340 used elsewhere, so lines get almost
            // twice the room: 640 at width 80.
            int sizeX = (640 * int.Parse(tamanio_imp)) / 80;
            int sizeY = (saltolinea * int.Parse(tamanio_imp)) / 80;
            // The cursor advances before the first draw, so the title sits at 5 + 20 = 25 at width
            // 80.
            e.Graphics.DrawString("Corte de caja", fuente, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Vendedor: " + Vendedor, fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("Autorizador: " + Autorizador, fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // This line shows Efectivo, the cash in the drawer; the Efectivo line below shows
            // VentaEfectivo, the cash sales.
            e.Graphics.DrawString(string.Format("Efectivo en caja: {0}", Efectivo), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(string.Format("Efectivo : {0}", VentaEfectivo), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(string.Format("Tarjeta: {0}", Tarjeta), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(string.Format("Transaferencia: {0}", Transferencia), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // Shows VentasReales under the label for total sales.
            e.Graphics.DrawString(string.Format("Ventas totales: {0}", VentasReales), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            // The dates use the composite-format default, which matches DateTime.ToString in the
            // current culture.
            e.Graphics.DrawString(string.Format("Fecha de Apertura: {0}", FechaApertura), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString(string.Format("Fecha de Corte: {0}", FechaCorte), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
            e.Graphics.DrawString("*****************************************************", fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));

            // FechaImp comes from the constructor, unlike the other printouts, which read
            // DateTime.Now while drawing.
            e.Graphics.DrawString(string.Format("Fecha de Impresión: {0}", FechaImp), fuente1, Brushes.Black, new RectangleF(0, posY += sizeY, sizeX, sizeY));
        }

    }
}
