/*
 * Passes sale queries for the sync database to RepoVentasSync. Before an update or insert, it
 * copies a local sale into a sync-model Venta. The copy keeps the local ids, ticket, date, user
 * and payment amounts, but replaces the business id with the IdNegocioOnline argument. The local
 * business id therefore never reaches the sync database.
 */
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios;
using System.Collections.Generic;

namespace SistemaVentasWPF.cNegocio.SistemaVentasSync
{
   public class VentasSyncApplication
    {
        private RepoVentasSync repoVentasSync = new RepoVentasSync();

        public List<Venta> consultarVentas(int IdNegocioOnline)
        {
            return repoVentasSync.consultarventas(IdNegocioOnline);
        }

        public Venta consultarVenta(long idVenta, int IdNegocioOnline)
        {
            return repoVentasSync.consultarventa(idVenta, IdNegocioOnline);
        }

        /// <summary>
        /// The casts turn the amounts into decimal, except Transferencia, which becomes double,
        /// matching the sync model's property types.
        /// </summary>
        public Venta actualizarVenta(SistemaVentasWPF.Domain.SistemaVentas.EF.Venta Venta, int IdNegocioOnline)
        {
            Venta venta = new Venta();
                venta.IdVenta = Venta.IdVenta;
                venta.TotalVenta = (decimal)Venta.TotalVenta;
                venta.IdTicket = Venta.IdTicket;
                venta.Efectivo = (decimal)Venta.Efectivo;
                venta.Fecha = Venta.Fecha;
                venta.IdNegocio = IdNegocioOnline;
                venta.IdUsuario = Venta.IdUsuario;
                venta.MercadoPago = (bool)Venta.MercadoPago;
                venta.Tarjeta = (decimal)Venta.Tarjeta;
                venta.Transferencia = (double)Venta.Transferencia;

            return repoVentasSync.actualizarVenta(venta);
        }

        /// <summary>
        /// Uses the same field mapping as actualizarVenta. A field added to one copy has to be
        /// added to the other, or inserts and updates will carry different data.
        /// </summary>
        public Venta registrarVenta(SistemaVentasWPF.Domain.SistemaVentas.EF.Venta Venta, int IdNegocioOnline)
        {
            Venta venta = new Venta();
            venta.IdVenta = Venta.IdVenta;
            venta.TotalVenta = (decimal)Venta.TotalVenta;
            venta.IdTicket = Venta.IdTicket;
            venta.Efectivo = (decimal)Venta.Efectivo;
            venta.Fecha = Venta.Fecha;
            venta.IdNegocio = IdNegocioOnline;
            venta.IdUsuario = Venta.IdUsuario;
            venta.MercadoPago = (bool)Venta.MercadoPago;
            venta.Tarjeta = (decimal)Venta.Tarjeta;
            venta.Transferencia = (double)Venta.Transferencia;
            return repoVentasSync.registrarVenta(venta);
        }
    }
}
