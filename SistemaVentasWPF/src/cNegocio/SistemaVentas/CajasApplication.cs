/*
 * Wraps the cash-register repository for the views. It finds a user's open register within the
 * current business day, opens a register together with its opening cash movement, records further
 * movements, closes a register, and lists registers or the movements of one. Every public method
 * catches exceptions from its body, shows an error notification window and logs the exception
 * message. It then returns an empty Caja, an empty list or nothing, so repository failures reach
 * callers as empty results rather than as exceptions.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas.helpers;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.View.Modal;
using System;
using System.Collections.Generic;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class CajasApplication
    {
        /// <summary>
        /// Single repository instance per CajasApplication; every data call in this class goes
        /// through it.
        /// </summary>
        RepoCajas repoCajas = new RepoCajas();
        RegistroLogs RegistroLogs = new RegistroLogs();
        /// <summary>
        /// Only ever assigned inside catch blocks, so it holds the most recent error window and
        /// nothing else.
        /// </summary>
        notificacion notificacion;

        /// <summary>
        /// Builds a business day that starts at 06:00 instead of midnight, then asks the repository
        /// for this user's open register inside that window.
        /// </summary>
        public Caja buscarCajaAbiertaActual(int idUsuario)
        {
            try
            {
                DateTime desde;
                DateTime hasta;
                // Before 06:00 the day still belongs to yesterday. At 02:30 the window is
                // yesterday 06:00 to today 05:59; at 14:00 it is today 06:00 to tomorrow 05:59.
                // Formatting with a fixed clock time and parsing back pins each bound to that
                // minute, and the parse relies on the current culture reading the year/month/day
                // order.
                if (DateTime.Now < Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd 06:00")))
                {
                    desde = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd 06:00"));
                    hasta = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd 05:59"));
                }
                else
                {
                    desde = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd 06:00"));
                    hasta = Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy/MM/dd 05:59"));
                }
                return repoCajas.buscarCajaAbiertaActual(idUsuario, desde, hasta);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
                // A new, unsaved Caja with default field values stands in for the failed lookup.
                return new Caja();
            }
        }
        /// <summary>
        /// The register must be created first because the opening movement needs its IdCaja. If
        /// saving the movement fails, the register already created stays, and the caller still
        /// receives an empty Caja from the catch block.
        /// </summary>
        public Caja abrirCaja(int idUsuario, double Monto)
        {
            try
            {
                Caja caja = repoCajas.abrirCaja(idUsuario, DateTime.Now);
                MovimientosCaja movimientos = new MovimientosCaja()
                {
                    IdCaja = caja.IdCaja,
                    IdUsuario = idUsuario,
                    Efectivo = Monto,
                    Fecha = DateTime.Now,
                    Movimiento = TiposMovimientosCaja.Apertura
                };
                repoCajas.registrarMovimientoCaja(movimientos);
                return caja;
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
                return new Caja();
            }
        }
        /// <summary>
        /// tipoMovimiento is stored as given, with no check against the TiposMovimientosCaja
        /// values.
        /// </summary>
        public void registarMovimientoCaja(int idCaja,int idUsuario,double monto,int tipoMovimiento)
        {
            try
            {
                MovimientosCaja movimientos = new MovimientosCaja()
                {
                    IdCaja = idCaja,
                    IdUsuario = idUsuario,
                    Efectivo = monto,
                    Fecha = DateTime.Now,
                    Movimiento = tipoMovimiento
                };
                repoCajas.registrarMovimientoCaja(movimientos);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
            }
        }
        /// <summary>
        /// The register id travels only inside the closing movement; the repository call itself
        /// receives the user, the current time and that movement.
        /// </summary>
        public void cerrarCaja(int idCaja, int idUsuario, double monto, int tipoMovimiento)
        {
            try
            {
                MovimientosCaja movimientos = new MovimientosCaja()
                {
                    IdCaja = idCaja,
                    IdUsuario = idUsuario,
                    Efectivo = monto,
                    Fecha = DateTime.Now,
                    Movimiento = tipoMovimiento
                };
                repoCajas.cerrarCaja(idUsuario, DateTime.Now, movimientos);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
            }
        }
        /// <summary>
        /// Passes the range straight through; which registers count as open is decided by the
        /// repository.
        /// </summary>
        public List<Caja> cajasAbiertas(DateTime desde, DateTime hasta)
        {
            try
            {
                return repoCajas.cajasAbiertas(desde, hasta);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
                return new List<Caja>() { };
            }
        }
        public List<Caja> todaslasCajas(DateTime desde, DateTime hasta)
        {
            try
            {
                return repoCajas.todaslasCajas(desde, hasta);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
                return new List<Caja>() { };
            }
        }
        /// <summary>
        /// Takes a long id, while the other methods here use int for register ids.
        /// </summary>
        public List<MovimientosCaja> consultarMovimientos(long idCaja)
        {
            try
            {
                return repoCajas.consultarMovimientos(idCaja);
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(ex.Message);
                return new List<MovimientosCaja>() { };
            }
        }
    }
}
