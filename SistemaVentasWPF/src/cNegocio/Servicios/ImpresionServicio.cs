/*
 * Turns sale, note, summary and cash-cut data into ImpresionTicket objects and asks them to print,
 * passing the path C:\SistemaVentas\Prueba.pdf each time. Ticket and note printing read the
 * header, footer, paper size, business name and user name from the settings. They also convert the
 * item list to a DataTable with Auxiliares.ToDataTable before handing it over. Summary and
 * cash-cut printing take every value as a parameter and pass false as the first argument of their
 * print call. Tickets and notes pass the caller's prueba flag instead.
 */
using Impresion.ViewModel;
using Impresion;
using Newtonsoft.Json;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public class ImpresionServicio
    {
        /// <summary>
        /// Prints a sale ticket and, when the ImprimirCopia setting is on, a second ticket built
        /// from the same data. An omitted argument prints its default value: for example, a total
        /// of 150 with prueba set to true.
        /// </summary>
        public void impticket(string texto, List<TicketCancelacionesReembolso> ticket, double Total = 150, double Efectivo = 50, double Tarjeta = 50, double Transferencia = 50, double cambio = 0, int NumeroVenta = 1, int NumeroTicket = 1, bool MercadoPago = false, int IdMercadoPago = 0, bool prueba = true, bool reimpresion = false, bool _conComision = false, double _comision = 0, bool _brpoints = false, double _puntosAcumulados = 0.0, double _puntosUtilizados = 0.0, double _saldoPuntos = 0.0, double _puntosPesos = 0)
        {
            string[] Encabezado = Properties.Settings.Default.Encabezado.Cast<string>().ToArray();
            string[] PiePagina = Properties.Settings.Default.PiedePagina.Cast<string>().ToArray();
            // Each header or footer entry must be a single JSON member of the form "key":value.
            // Joining the entries with commas and wrapping them in braces gives one JSON object.
            // An empty collection gives {}, which yields an object with default property values. A
            // malformed entry makes DeserializeObject throw, and nothing here catches it.
            EncabezadoViewModel Encab = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + string.Join(",", Encabezado) + "}");
            EncabezadoViewModel PieP = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + string.Join(",", PiePagina) + "}");
            string tamanioTicket = Properties.Settings.Default.TamanioImp;
            string nombreNegocio = Properties.Settings.Default.NombreNegocio;
            string nombreUsuario = Properties.Settings.Default.NombreUsuario;
            Auxiliares aux = new Auxiliares();
            ImpresionTicket imprimir = new ImpresionTicket(Encab, PieP, nombreNegocio, NumeroVenta, NumeroTicket, nombreUsuario, aux.ToDataTable<TicketCancelacionesReembolso>(ticket), Total, Efectivo, Tarjeta, Transferencia, cambio, MercadoPago, IdMercadoPago, tamanioTicket, reimpresion, false, _conComision: _conComision, _comision: _comision, _brpoints: _brpoints, _puntosAcumulados: _puntosAcumulados, _puntosUtilizados: _puntosUtilizados, _saldoPuntos: _saldoPuntos, _puntosPesos: _puntosPesos);
            string directorioActual = @"C:\SistemaVentas\Prueba.pdf";

            imprimir.imprimirTicket(prueba, directorioActual);

            if (Properties.Settings.Default.ImprimirCopia)
            {
                // The copy differs from the first ticket only in the positional flag after
                // reimpresion, which is true here and false above. It gets its own fresh DataTable
                // built from the same list.
                ImpresionTicket copia = new ImpresionTicket(Encab, PieP, nombreNegocio, NumeroVenta, NumeroTicket, nombreUsuario, aux.ToDataTable<TicketCancelacionesReembolso>(ticket), Total, Efectivo, Tarjeta, Transferencia, cambio, MercadoPago, IdMercadoPago, tamanioTicket, reimpresion, true, _conComision: _conComision, _comision: _comision, _brpoints: _brpoints, _puntosAcumulados: _puntosAcumulados, _puntosUtilizados: _puntosUtilizados, _saldoPuntos: _saldoPuntos, _puntosPesos: _puntosPesos);
                string directorioActualc = @"C:\SistemaVentas\Prueba.pdf";

                copia.imprimirTicket(prueba, directorioActualc);
            }
        }

        /// <summary>
        /// Prints a note with the same settings-based header and footer as a ticket, but only the
        /// total, ticket number and item table are taken from the caller.
        /// </summary>
        public void ImpNota(string texto, List<TicketCancelacionesReembolso> ticket, double Total = 150, int NumeroTicket = 1, bool prueba = true)
        {
            string[] Encabezado = Properties.Settings.Default.Encabezado.Cast<string>().ToArray();
            string[] PiePagina = Properties.Settings.Default.PiedePagina.Cast<string>().ToArray();
            EncabezadoViewModel Encab = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + string.Join(",", Encabezado) + "}");
            EncabezadoViewModel PieP = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + string.Join(",", PiePagina) + "}");
            string tamanioTicket = Properties.Settings.Default.TamanioImp;
            string nombreNegocio = Properties.Settings.Default.NombreNegocio;
            string nombreUsuario = Properties.Settings.Default.NombreUsuario;
            Auxiliares aux = new Auxiliares();
            ImpresionTicket imprimir = new ImpresionTicket(Encab, PieP, nombreNegocio,NumeroTicket, nombreUsuario, aux.ToDataTable<TicketCancelacionesReembolso>(ticket), Total, tamanioTicket);
            string directorioActual = @"C:\SistemaVentas\Prueba.pdf";

            imprimir.imprimirNotaComanda(prueba, directorioActual);
        }

        /// <summary>
        /// Builds a summary for the given date range. _Tickets becomes a DataTable of its
        /// consDetalleVenta items, and _tamanio_imp defaults to "80".
        /// </summary>
        public void imprimirResumen(DateTime _FechaInicio, DateTime _FechaHasta, double _VentasReales, double _VentaImporte,double _VentaGeneral, int _Transacciones, double _PagoImportes,double _PagoProveedores, double _PagoDeCaja, double _PagoTotales,double _TicketPromedio,string _nombreUsuario, double _Efectivo, double _Tarjeta, double _Transferencia, List<consDetalleVenta> _Tickets,string _tamanio_imp = "80")
        {
            Auxiliares aux = new Auxiliares();
            ImpresionTicket imprimir = new ImpresionTicket(_FechaInicio, _FechaHasta,  _VentasReales,  _VentaImporte,_VentaGeneral ,_Transacciones,  _PagoImportes,_PagoProveedores,  _PagoDeCaja,  _PagoTotales,  _TicketPromedio, _nombreUsuario,  _Efectivo,  _Tarjeta,  _Transferencia, aux.ToDataTable<consDetalleVenta>(_Tickets), _tamanio_imp);
            string directorioActual = @"C:\SistemaVentas\Prueba.pdf";

            imprimir.imprimirResumen(false, directorioActual);
        }

        /// <summary>
        /// Prints a cash cut entirely from the arguments; nothing is read from the settings here.
        /// </summary>
        public void imprimirCorte(string _Vendedor, string _Autorizador, DateTime _FechaApertura, DateTime _FechaCorte, DateTime _FechaImp, double _Efectivo, double _Tarjeta, double _Transferencia, double _VentasReales, double _ventaEfectivo, string _tamanio_imp = "80")
        {
            ImpresionTicket imprimir = new ImpresionTicket(_Vendedor, _Autorizador, _FechaApertura, _FechaCorte, _FechaImp, _Efectivo, _Tarjeta, _Transferencia, _VentasReales,_ventaEfectivo, _tamanio_imp);
            string directorioActual = @"C:\SistemaVentas\Prueba.pdf";

            imprimir.imprimirCorte(false, directorioActual);
        }

        /// <summary>
        /// A parameterless ImpresionTicket is enough for abrirCajon, so no sale data or settings
        /// are loaded.
        /// </summary>
        public void AbrirCajon()
        {
            ImpresionTicket imprimir = new ImpresionTicket();
            imprimir.abrirCajon();
        }

    }
}
