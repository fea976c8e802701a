/*
 * Reads and writes sale rows in the sync database, filtered by business number, and each method
 * uses its own short-lived context. Lookups and read-backs match on IdVenta and IdNegocio and
 * return the first row found. actualizarVenta copies every listed field from the argument onto the
 * matched row and saves. nuevaVenta and registrarVenta differ only in how they word wrapped
 * errors: nuevaVenta uses Message plus a prefix, while registrarVenta uses ToString for entity SQL
 * errors and the bare message for update errors.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios
{
    /// <summary>
    /// Errors other than entity SQL or EF Core update errors are logged through the field declared
    /// at the end of the class and raised again.
    /// </summary>
    public class RepoVentasSync
    {
        /// <summary>
        /// Returns every sale for the business, or an empty list. Unlike the writers, it lets
        /// errors propagate without logging them.
        /// </summary>
        public List<Venta> consultarventas(int idNegocioOnline)
        {
            List<Venta> lVentas = new List<Venta>();
            using (var db = new melranexc_sistemaventasSyncContext())
            {
                lVentas = db.Ventas.Where(d => d.IdNegocio == idNegocioOnline).ToList();
            }
            return lVentas;
        }

        /// <summary>
        /// Returns the first sale with this IdVenta for the business, or null. The empty Venta
        /// created first is always replaced.
        /// </summary>
        public Venta consultarventa(long idVenta, int idNegocioOnline)
        {
            Venta venta = new Venta();
            using (var db = new melranexc_sistemaventasSyncContext())
            {
                venta = db.Ventas.Where(d => d.IdNegocio == idNegocioOnline && d.IdVenta == idVenta).FirstOrDefault();
            }
            return venta;
        }
        /// <summary>
        /// Inserts the object as given. The read-back returns whichever row with the same IdVenta
        /// and IdNegocio the query yields first, which is the new row when that pair is unique.
        /// </summary>
        public Venta nuevaVenta(Venta nVenta)
        {
            Venta nuevoVenta = new Venta();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    db.Ventas.Add(nVenta);
                    db.SaveChanges();
                    nuevoVenta = db.Ventas.Where(d => d.IdVenta == nVenta.IdVenta && d.IdNegocio == nVenta.IdNegocio).FirstOrDefault();
                }
            }
            catch (EntitySqlException sql)
            {
                throw new Exception("error de sql " + sql.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                // Every EF Core update failure gets this prefix, whatever its cause, and the
                // original exception is not kept as the inner exception.
                throw new Exception("venta ya se encuentra registrado " + du.Message);
            }
            catch(Exception e)
            {
                // Runs only for errors that the two blocks above do not match; their wrapped
                // exceptions pass straight out without being logged.
                registroLogs.guardarGeneralesLog(e.Message + (e.InnerException != null ? e.InnerException.Message : ""));
                throw;
            }
            return nuevoVenta;
        }
        /// <summary>
        /// Because IdVenta and IdNegocio are used in the match, copying them back leaves them
        /// unchanged. Every other listed field takes the argument's value.
        /// </summary>
        public Venta actualizarVenta(Venta venta)
        {
            Venta ventaActualizado = new Venta();
            try
            {
                using (var DB = new melranexc_sistemaventasSyncContext())
                {
                    Venta nVenta = DB.Ventas.Where(d => d.IdVenta == venta .IdVenta && d.IdNegocio == venta.IdNegocio).FirstOrDefault();
                    if (nVenta != null)
                    {
                        nVenta.Tarjeta = venta.Tarjeta;
                        nVenta.TotalVenta = venta.TotalVenta;
                        nVenta.MercadoPago = venta.MercadoPago;
                        nVenta.Efectivo = venta.Efectivo;
                        nVenta.Fecha = venta.Fecha;
                        nVenta.IdNegocio = venta.IdNegocio;
                        nVenta.IdTicket = venta.IdTicket;
                        nVenta.IdUsuario = venta.IdUsuario;
                        nVenta.IdVenta = venta.IdVenta;
                        // Skipped when no sale matched, so nothing is written in that case.
                        DB.SaveChanges();
                    }
                    // Null is returned when no sale matched; a failure is logged and raised.
                    ventaActualizado = nVenta;
                }
            }
            catch (EntitySqlException sql)
            {
                // ToString puts the stack trace into the message text.
                throw new Exception("error de sql " + sql.ToString());
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                throw new Exception(du.Message);
            }
            catch(Exception e)
            {
                registroLogs.guardarGeneralesLog(e.Message + (e.InnerException != null ? e.InnerException.Message : ""));
                throw;
            }
            return ventaActualizado;
        }
        /// <summary>
        /// Follows the same insert, save and read-back steps as nuevaVenta, against a fresh
        /// context.
        /// </summary>
        public Venta registrarVenta(Venta venta)
        {
            Venta nuevoVenta = new Venta();
            try
            {
                using (var db = new melranexc_sistemaventasSyncContext())
                {
                    db.Ventas.Add(venta);
                    db.SaveChanges();
                    nuevoVenta = db.Ventas.Where(d => d.IdVenta == venta.IdVenta && d.IdNegocio == venta.IdNegocio).FirstOrDefault();
                }
            }
            catch (EntitySqlException sql)
            {
                throw new Exception("error de sql " + sql.ToString());
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException du)
            {
                throw new Exception(du.Message);
            }
            catch(Exception e)
            {
                // The logged text is the message followed directly by the inner message, so
                // "Error" with inner "Timeout" gives "ErrorTimeout".
                registroLogs.guardarGeneralesLog(e.Message + (e.InnerException != null ? e.InnerException.Message : ""));
                throw;
            }
            return nuevoVenta;
        }
        /// <summary>
        /// Initialized when the repository is constructed, before any method runs, even though it
        /// is declared after the methods.
        /// </summary>
        private RegistroLogs registroLogs = new RegistroLogs();


    }
}
