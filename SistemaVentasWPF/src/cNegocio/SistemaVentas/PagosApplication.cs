/*
 * Reads, filters and records expense payments (Pagos) against their expense concepts
 * (ConceptoGastos), with lookups for the concept and Importes tables. Each query joins every
 * payment to its concept, keeps an inclusive date range plus an optional rule on Pagode or the
 * concept name, and returns flat PagoConcepto rows. Every method opens and disposes its own
 * SistemaVentasContext, so nothing is tracked between calls. RegistrarPago adds one payment inside
 * a transaction; when it is paid from the cash register, it checks the open register's cash, may
 * consume an Importe and log a stock movement, and books a negative register movement before
 * saving. Every failure is logged and shown as an error notification instead of reaching the
 * caller.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    /// <summary>
    /// Holds no data between calls apart from the helper objects below; every method is
    /// self-contained and uses its own database context.
    /// </summary>
    public class PagosApplication
    {
        /// <summary>
        /// Reassigned on every success or error path, so it only ever refers to the most recently
        /// shown notification.
        /// </summary>
        notificacion notificacion;
        SistemaVentasWPF.cNegocio.Servicios.RegistroLogs RegistroLogs = new cNegocio.Servicios.RegistroLogs();
        /// <summary>
        /// These helpers are created with each PagosApplication and are used only by RegistrarPago;
        /// none of them is given this class's db context.
        /// </summary>
        CajasApplication cajasApplication = new CajasApplication();
        ProductosApplication productosApplication = new ProductosApplication();
        InventarioApplication inventarioApplication = new InventarioApplication();
        /// <summary>
        /// Returns every payment whose FechaPago falls within desde..hasta, both ends inclusive,
        /// whatever its Pagode or concept.
        /// </summary>
        public List<PagoConcepto> consultarPorFechas(DateTime desde, DateTime hasta)
        {
            // Created before the try so that on any failure the caller gets an empty list, never
            // null.
            List<PagoConcepto> pagos = new List<PagoConcepto>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // The inner join drops any payment whose fkIdConcepto has no matching
                    // ConceptoGasto row. The Where compares full DateTime values, so a hasta at
                    // midnight leaves out payments later that same day. The projection copies the
                    // payment columns and takes ConceptodeGasto from the concept's NombreConcepto.
                    pagos = db.Pagos
                        .Join(db.ConceptoGastos,
                        p => p.fkIdConcepto,
                        cp => cp.IdConcepto,
                        (p, cp) => new
                        {
                            p,
                            cp
                        })
                        .Where(h => h.p.FechaPago >= desde && h.p.FechaPago <= hasta)
                        .Select(h => new PagoConcepto
                        {
                            IdPago = h.p.IdPago,
                            CantidadArticulos = h.p.CantidadArticulos,
                            FechaPago = h.p.FechaPago,
                            fkIdConcepto = h.p.fkIdConcepto,
                            NomUsuario = h.p.NomUsuario,
                            Pagode = h.p.Pagode,
                            Proveedor = h.p.Proveedor,
                            TotalPago = h.p.TotalPago,
                            ConceptodeGasto = h.cp.NombreConcepto,
                            idTicket = h.p.idTicket,
                        })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                // The user sees only a generic message; the actual exception text goes to the log
                // on the next line.
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                // Each log line holds the current time, the runtime class name, the name of the
                // method that failed and the exception message; the stack trace is not kept.
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            // After a failure this is still the empty list created at the top, because the
            // assignment inside the try never completed.
            return pagos;
        }

        /// <summary>
        /// Same join, date range and projection as consultarPorFechas, but only payments with
        /// Pagode == 1, the value RegistrarPago treats as paid out of the open cash register.
        /// </summary>
        public List<PagoConcepto> ConsultarPorFechasDeCaja(DateTime desde, DateTime hasta)
        {
            List<PagoConcepto> pagos = new List<PagoConcepto>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // The Pagode filter is part of the Where, so the database returns only the
                    // matching rows rather than the full range being filtered afterwards.
                    pagos = db.Pagos
                        .Join(db.ConceptoGastos,
                        p => p.fkIdConcepto,
                        cp => cp.IdConcepto,
                        (p, cp) => new
                        {
                            p,
                            cp
                        })
                        .Where(h => h.p.FechaPago >= desde && h.p.FechaPago <= hasta && h.p.Pagode == 1)
                        .Select(h => new PagoConcepto
                        {
                            IdPago = h.p.IdPago,
                            CantidadArticulos = h.p.CantidadArticulos,
                            FechaPago = h.p.FechaPago,
                            fkIdConcepto = h.p.fkIdConcepto,
                            NomUsuario = h.p.NomUsuario,
                            Pagode = h.p.Pagode,
                            Proveedor = h.p.Proveedor,
                            TotalPago = h.p.TotalPago,
                            ConceptodeGasto = h.cp.NombreConcepto,
                            idTicket = h.p.idTicket,
                        })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            return pagos;
        }


        /// <summary>
        /// Same query, restricted to Pagode == 2. RegistrarPago does no cash check and makes no
        /// register movement for these payments.
        /// </summary>
        public List<PagoConcepto> ConsultarPorFechasExterno(DateTime desde, DateTime hasta)
        {
            List<PagoConcepto> pagos = new List<PagoConcepto>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // Except for the Pagode value in the Where, this query is the same as in the
                    // two methods above, so any change to the projection has to be made in all of
                    // them.
                    pagos = db.Pagos
                        .Join(db.ConceptoGastos,
                        p => p.fkIdConcepto,
                        cp => cp.IdConcepto,
                        (p, cp) => new
                        {
                            p,
                            cp
                        })
                        .Where(h => h.p.FechaPago >= desde && h.p.FechaPago <= hasta && h.p.Pagode == 2)
                        .Select(h => new PagoConcepto
                        {
                            IdPago = h.p.IdPago,
                            CantidadArticulos = h.p.CantidadArticulos,
                            FechaPago = h.p.FechaPago,
                            fkIdConcepto = h.p.fkIdConcepto,
                            NomUsuario = h.p.NomUsuario,
                            Pagode = h.p.Pagode,
                            Proveedor = h.p.Proveedor,
                            TotalPago = h.p.TotalPago,
                            ConceptodeGasto = h.cp.NombreConcepto,
                            idTicket = h.p.idTicket,
                        })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            return pagos;
        }

        /// <summary>
        /// Keeps only payments whose joined concept is named exactly "Importes". Together with
        /// ConsultarPorFechasProveedores, it splits the rows of consultarPorFechas into two sets
        /// with no overlap.
        /// </summary>
        public List<PagoConcepto> ConsultarPorFechasImportes(DateTime desde, DateTime hasta)
        {
            List<PagoConcepto> pagos = new List<PagoConcepto>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // The test is on the concept name, not on Pagode, so payments of both Pagode
                    // values can appear here.
                    pagos = db.Pagos
                        .Join(db.ConceptoGastos,
                        p => p.fkIdConcepto,
                        cp => cp.IdConcepto,
                        (p, cp) => new
                        {
                            p,
                            cp
                        })
                        .Where(h => h.p.FechaPago >= desde && h.p.FechaPago <= hasta && h.cp.NombreConcepto == "Importes")
                        .Select(h => new PagoConcepto
                        {
                            IdPago = h.p.IdPago,
                            CantidadArticulos = h.p.CantidadArticulos,
                            FechaPago = h.p.FechaPago,
                            fkIdConcepto = h.p.fkIdConcepto,
                            NomUsuario = h.p.NomUsuario,
                            Pagode = h.p.Pagode,
                            Proveedor = h.p.Proveedor,
                            TotalPago = h.p.TotalPago,
                            ConceptodeGasto = h.cp.NombreConcepto,
                            idTicket = h.p.idTicket
                        })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            return pagos;
        }

        /// <summary>
        /// The complement of ConsultarPorFechasImportes: every joined payment in the range whose
        /// concept name is anything other than "Importes".
        /// </summary>
        public List<PagoConcepto> ConsultarPorFechasProveedores(DateTime desde, DateTime hasta)
        {
            List<PagoConcepto> pagos = new List<PagoConcepto>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    // Renaming the "Importes" concept would move its payments from the Importes
                    // query into this one.
                    pagos = db.Pagos
                        .Join(db.ConceptoGastos,
                        p => p.fkIdConcepto,
                        cp => cp.IdConcepto,
                        (p, cp) => new
                        {
                            p,
                            cp
                        })
                        .Where(h => h.p.FechaPago >= desde && h.p.FechaPago <= hasta && h.cp.NombreConcepto!="Importes")
                        .Select(h => new PagoConcepto
                        {
                            IdPago = h.p.IdPago,
                            CantidadArticulos = h.p.CantidadArticulos,
                            FechaPago = h.p.FechaPago,
                            fkIdConcepto = h.p.fkIdConcepto,
                            NomUsuario = h.p.NomUsuario,
                            Pagode = h.p.Pagode,
                            Proveedor = h.p.Proveedor,
                            TotalPago = h.p.TotalPago,
                            ConceptodeGasto = h.cp.NombreConcepto,
                            idTicket = h.p.idTicket
                        })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            return pagos;
        }

        /// <summary>
        /// Loads the whole Importes table with no filter; on error the empty list is returned.
        /// </summary>
        public List<Importe> Importes()
        {
            List<Importe> importes = new List<Importe>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    importes = db.Importes.ToList();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            return importes;
        }

        /// <summary>
        /// Loads every expense concept; callers can pair these ids with fkIdConcepto on a Pago.
        /// </summary>
        public List<ConceptoGasto> ConceptoGastos()
        {
            List<ConceptoGasto> gastos = new List<ConceptoGasto>();
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    gastos = db.ConceptoGastos.ToList();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
            return gastos;
        }

        /// <summary>
        /// Inserts one concept with the given name; it does not check for an existing concept with
        /// the same name.
        /// </summary>
        public void NuevoConcepto(string Nombre)
        {
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {
                    var concepto = new ConceptoGasto
                    {
                        NombreConcepto = Nombre
                    };
                    db.ConceptoGastos.Add(concepto);
                    // The failure path below only notifies and logs, so a caller cannot tell
                    // whether the insert succeeded.
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrión un error", "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
        }

        /// <summary>
        /// Saves obj and, for register payments, the cash-side effects, then shows a success
        /// message. idImporte is used only when obj.Pagode == 1 and obj.Proveedor == "Importes".
        /// </summary>
        public void RegistrarPago(Pago obj, long idImporte)
        {
            try
            {
                using (SistemaVentasContext db = new SistemaVentasContext())
                {

                    // The transaction covers only this db context, which is where the Pago insert
                    // and the Importe removal are made.
                    using (var tran = db.Database.BeginTransaction())
                    {
                        try
                        {
                            // Add only stages the insert; nothing is written until the SaveChanges
                            // call below, so any throw before it leaves the Pago unsaved.
                            db.Pagos.Add(obj);

                            if (obj.Pagode == 1)
                            {
                                // Looks up the register that is open for the user id in
                                // application settings; its Efectivo is the cash available for
                                // this payment.
                                var resCaja = cajasApplication.buscarCajaAbiertaActual(Properties.Settings.Default.IdUsuario);
                                // Example: with Efectivo 500 and TotalPago 600 this throws. The
                                // catch below rolls back and rethrows, and the outer catch shows
                                // "No cuenta con efectivo disponible" to the user.
                                if (resCaja.Efectivo < obj.TotalPago)
                                {
                                    throw new Exception("No cuenta con efectivo disponible");
                                }
                                Importe importe = new Importe();
                                // Selected by the payment's Proveedor text, not by its concept;
                                // the match must be exactly "Importes".
                                if (obj.Proveedor == "Importes")
                                {
                                    // The Importe is looked up by idImporte and removed in this
                                    // same context, so it is deleted only when SaveChanges
                                    // succeeds.
                                    importe = db.Importes.Find(idImporte);
                                    db.Importes.Remove(importe);
                                    var producto = productosApplication.detalleProducto(importe.IdProducto);

                                    // Records a stock movement with Movimiento = 1 for the
                                    // Importe's product. If CantidadArticulos is null, .Value
                                    // throws, and the whole payment is rolled back through the
                                    // catch below.
                                    inventarioApplication.registrarInventario(new Domain.SistemaVentas.EF.MovimientosInventario
                                    {
                                        IdProducto = producto.IdProducto,
                                        FechaMovimiento = DateTime.Now,
                                        Cantidad = obj.CantidadArticulos.Value,
                                        NomUsuario = Properties.Settings.Default.NombreUsuario,
                                        Movimiento = 1,
                                    });
                                }

                                // Books the payment as a negative amount on the configured
                                // register, so a TotalPago of 250 is recorded as -250 with
                                // movement type 6.
                                cajasApplication.registarMovimientoCaja(Properties.Settings.Default.idCaja, Properties.Settings.Default.IdUsuario, obj.TotalPago * -1, 6);
                            }


                            // This is where the Pago insert and any Importe removal are written;
                            // Commit then makes them permanent together.
                            db.SaveChanges();
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            // Rethrowing after the rollback sends the exception to the outer
                            // catch, which shows its own message to the user.
                            tran.Rollback();
                            throw;
                        }
                    }
                }

                // Reached only after Commit, so this message never appears for a payment that was
                // rolled back.
                notificacion = new notificacion("Bien", "Se registró correctamente", "correcto");
                notificacion.Show();
            }
            catch (Exception ex)
            {
                // Unlike the query methods, this shows ex.Message itself, so the user sees the
                // specific reason, such as the cash check failing.
                notificacion = new notificacion("Error", ex.Message, "error");
                RegistroLogs.guardarGeneralesLog($"{DateTime.Now} {this.GetType().Name}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                notificacion.Show();
            }
        }
    }
}
