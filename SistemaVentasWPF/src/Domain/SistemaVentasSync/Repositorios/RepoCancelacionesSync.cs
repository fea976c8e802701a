/*
 * Reads and writes Cancelacion rows, opening a fresh EF context in a using block on every call, so
 * returned entities are no longer tracked and edits to them are saved only by passing them to
 * actualizarCancelacion. Every query filters on IdNegocio, together with IdCancelacion where one
 * is given. The two insert methods add, save and read the row back, differing only in the text of
 * the errors they raise. Database errors are rethrown as plain Exception carrying text, without
 * the original as inner exception.
 */
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios
{
    public class RepoCancelacionesSync
    {
        /// <summary>
        /// Returns all rows for the given IdNegocio, or an empty list when none match; the list
        /// created below is replaced, never returned.
        /// </summary>
        public List<Cancelacion> ConsultarCancelaciones(int idNegocioOnline)
        {
            List<Cancelacion> Cancelaciones = new List<Cancelacion>();
            using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
            {
                Cancelaciones = dcontext.Cancelaciones.Where(d => d.IdNegocio == idNegocioOnline).ToList();
            }
            return Cancelaciones;
        }
        /// <summary>
        /// Looks up one row by both ids; FirstOrDefault overwrites the new Cancelacion made first,
        /// so the result is null when nothing matches.
        /// </summary>
        public Cancelacion ConsultarCancelacion(long IdCancelacion,int idNegocioOnline)
        {
            Cancelacion Cancelacion = new Cancelacion();
            using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
            {
                Cancelacion = dcontext.Cancelaciones.Where(d => d.IdNegocio == idNegocioOnline && d.IdCancelacion == IdCancelacion).FirstOrDefault();
            }
            return Cancelacion;
        }
        /// <summary>
        /// Adds the passed object to a fresh context, saves, then reads back the row with the same
        /// IdCancelacion and IdNegocio; a failed save skips the read-back.
        /// </summary>
        public Cancelacion nuevoCancelacion(Cancelacion nCancelacion)
        {
            Cancelacion ncancelacion = new Cancelacion();
            try
            {
                using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
                       {
                        dcontext.Cancelaciones.Add(nCancelacion);
                        dcontext.SaveChanges();
                        ncancelacion = dcontext.Cancelaciones.Where(d => d.IdCancelacion == nCancelacion.IdCancelacion && d.IdNegocio == nCancelacion.IdNegocio).FirstOrDefault();
                }
                        }
            catch (System.Data.Entity.Core.EntitySqlException sqle)
            {
                // Only the message text survives; the original exception's type and stack are not
                // kept as inner exception.
                throw new Exception("error de sql " + sqle.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                    // Every DbUpdateException gets this already-registered text, whatever the
                    // database reported, followed by its own message.
                    throw new Exception("Cancelacion ya se encuentra registrada " + ex.Message);
            }
            return ncancelacion;
        }
        /// <summary>
        /// Matches on IdCancelacion and IdNegocio and writes back the other fields; with no match
        /// it returns null.
        /// </summary>
        public Cancelacion actualizarCancelacion(Cancelacion Cancelacion)
        {
            Cancelacion mcancelacion = new Cancelacion();
            try
            {
                using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
                {
                    var regEditar = dcontext.Cancelaciones
.Where(d => d.IdCancelacion == Cancelacion.IdCancelacion && d.IdNegocio == Cancelacion.IdNegocio).FirstOrDefault();
                    if (regEditar != null)
                    {
                        // These two assignments write the values the filter already matched, so
                        // the keys never change here.
                        regEditar.IdNegocio = Cancelacion.IdNegocio;
                        regEditar.IdCancelacion = Cancelacion.IdCancelacion;
                        regEditar.FechaRegistro = Cancelacion.FechaRegistro;
                        regEditar.IdUsuario = Cancelacion.IdUsuario;
                        regEditar.IdTicket = Cancelacion.IdTicket;
                        regEditar.IdProducto = Cancelacion.IdProducto;
                        regEditar.Cantidad = Cancelacion.Cantidad;
                        regEditar.Precio = Cancelacion.Precio;
                        regEditar.Descuento = Cancelacion.Descuento;
                        regEditar.Total = Cancelacion.Total;

                        // Saves only when a row matched; EF writes just the properties whose
                        // values differ from what it loaded.
                        dcontext.SaveChanges();
                    }
                    mcancelacion = regEditar;
                }
            }
            catch (System.Data.Entity.Core.EntitySqlException sqle)
            {
                // Concatenating the exception itself calls ToString, so the text carries type and
                // stack trace, unlike the Message used in nuevoCancelacion.
                throw new Exception("error de sql " + sqle);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                throw new Exception(ex.Message);
            }
            return mcancelacion;
        }
        /// <summary>
        /// Same add, save and read-back steps as nuevoCancelacion; only the error text differs,
        /// here the full sql exception text and the bare DbUpdateException message.
        /// </summary>
        public Cancelacion registrarCancelacion(Cancelacion Cancelacion)
        {
            Cancelacion ncancelacion = new Cancelacion();
            try
            {
                using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
                {
                    dcontext.Cancelaciones.Add(Cancelacion);
                    dcontext.SaveChanges();
                    ncancelacion = dcontext.Cancelaciones.Where(d => d.IdCancelacion == Cancelacion.IdCancelacion && d.IdNegocio == Cancelacion.IdNegocio).FirstOrDefault();
                }
            }
            catch (System.Data.Entity.Core.EntitySqlException sqle)
            {
                throw new Exception("error de sql " + sqle);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                throw new Exception(ex.Message);
            }
            return ncancelacion;
        }
    }
}
