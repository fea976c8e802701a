/*
 * Manages product lot expiry records (Caducidade) and per-product expiry alert settings
 * (AlertaCaducidad), and queues their changes for upload. Reads and writes go through
 * RepoCaducidades or a short-lived SistemaVentasContext. Most public methods catch any exception,
 * show an error notification, log the message and return an empty object or list instead of
 * throwing. Creating or updating a lot adds a SyncCaducidade row through RegistrarSync.
 * Sincronizar and SincronizarAlertas later read up to ten queued rows per call, push each to the
 * remote service, and delete a row only after its push succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.View.Modal;
using SistemaVentasWPF.cNegocio.Servicios;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class CaducidadesApplication
    {
        RepoCaducidades repoCaducidades = new RepoCaducidades();
        ProductosApplication productosApplication = new ProductosApplication();
        /// <summary>
        /// The request methods' catch blocks log through this instance, while the two sync loops
        /// log through registroLogs below.
        /// </summary>
        RegistroLogs RegistroLogs = new RegistroLogs();
        SincronizacionSyncSistemaVentas SincronizacionSyncSistemaVentas = new SincronizacionSyncSistemaVentas();
        RegistroLogs registroLogs = new RegistroLogs();
        /// <summary>
        /// Shared by every catch block and overwritten on each error, so it holds only the most
        /// recently shown error window.
        /// </summary>
        notificacion? notificacion;
        /// <summary>
        /// Saves the lot through the repository, then queues it with Actualizar false, where
        /// actLote passes true. If queueing throws after the save, the lot stays stored but the
        /// caller still gets the empty fallback object.
        /// </summary>
        public Caducidade nuevoLote(Caducidade caducidade)
        {
            Caducidade caducidad;
            try
            {
                caducidad = repoCaducidades.nuevoLote(caducidade);
                RegistrarSync(caducidad.Id, false);
                return caducidad;
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error","error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new Caducidade();
            }
        }

        public Caducidade GetLote(string Codigo, string Lote)
        {
            Caducidade caducidad;
            try
            {
                caducidad = repoCaducidades.getLote(Codigo, Lote);
                return caducidad;
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new Caducidade();
            }
        }
        
        /// <summary>
        /// Find looks up by primary key and gives null when no row matches, so callers see null for
        /// a missing lot and an empty Caducidade only when an exception occurs.
        /// </summary>
        public Caducidade GetLotePorId(long Id)
        {
            Caducidade caducidad;
            try
            {
                using (SistemaVentasContext ctx = new SistemaVentasContext())
                {
                    caducidad = ctx.Caducidades.Find(Id);
                    return caducidad;
                }

            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new Caducidade();
            }
        }

        /// <summary>
        /// Same as GetLotePorId but for alert settings; SincronizarAlertas relies on it for each
        /// queued alert id.
        /// </summary>
        public AlertaCaducidad GetAlertaPorId(int Id)
        {
           
            try
            {
                using (SistemaVentasContext ctx = new SistemaVentasContext())
                {
                    AlertaCaducidad caducidad = ctx.AlertaCaducidads.Find(Id);
                    return caducidad;
                }
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new AlertaCaducidad();
            }
        }
        public List<Caducidade> getLotes(string Codigo)
        {
            try
            {
                return repoCaducidades.getLotes(Codigo);
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new List<Caducidade>();
            }
        }

        public List<Caducidade> getTodosLotes()
        {
            try
            {
                return repoCaducidades.getTodosLotes();
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new List<Caducidade>();
            }
            
        }
        /// <summary>
        /// Recomputes a product's stock as the sum of its lots' stock, for example lots holding 5
        /// and 3.5 give 8.5. An empty lot list sums to 0, so the product's stock becomes zero. A
        /// null product throws on assignment, which lands in the catch.
        /// </summary>
        public void ActualizaExistenciaConLotes(string Codigo)
        {
            try
            {
                List<Caducidade>  caducidades = repoCaducidades.getLotes(Codigo);
                Producto producto = productosApplication.detalleProducto(Codigo);
                if(caducidades != null)
                {
                    decimal existencia = caducidades.Sum(d => d.Existencia);
                    producto.Existencia = existencia;
                    productosApplication.actualizaProducto(producto, "");
                }

            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
            }

        }

        /// <summary>
        /// '+' adds the incoming amount to the stored one, for example stored 10 and incoming 4
        /// gives 14, and '-' gives 6. 'A' keeps the incoming amount and sets the flag passed to the
        /// repository. Any other character keeps the incoming amount with the flag false. Only '+'
        /// and '-' read the stored lot, so a missing lot throws only for those two.
        /// </summary>
        public Caducidade actLote(Caducidade caducidade,char operacion)
        {
            bool actexistencia = false;
            try
            {
                Caducidade caducidadGet = repoCaducidades.getLote(caducidade.IdProducto, caducidade.Lote);
                if (operacion == '+')
                {
                    caducidade.Existencia = caducidadGet.Existencia + caducidade.Existencia;
                }else if(operacion == '-')
                {
                    caducidade.Existencia = caducidadGet.Existencia - caducidade.Existencia;
                }else if(operacion == 'A')
                {
                    actexistencia = true;
                }
                // The sync row is queued before the repository update runs, so it stays queued
                // even if the update then throws.
                RegistrarSync(caducidade.Id,true);
                return repoCaducidades.actualizarLote(caducidade, actexistencia);
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new Caducidade();
            }
        }
        public List<Caducidade>  configuracionAlerta()
        {
            try
            {
                return repoCaducidades.configuracionAlerta();
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new List<Caducidade>();
            }
        }

        public List<Caducidade> productosPorCaducar()
        {
            try
            {
                return repoCaducidades.productosPorCaducar();
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
                return new List<Caducidade>();
            }

        }

        /// <summary>
        /// Returns nothing, so callers learn of a failure only through the notification window and
        /// the log.
        /// </summary>
        public void actulizaConfiguracionLote(Caducidade caducidad)
        {
            try
            {
                repoCaducidades.actConfiguracionAlerta(caducidad);
            }
            catch (Exception e)
            {
                notificacion = new notificacion("Error", "Ocurrió un error", "error");
                notificacion.Show();
                RegistroLogs.guardarGeneralesLog(e.Message ?? "");
            }
        }

        /// <summary>
        /// Applies one alert lead time to every product in a single SQL batch, for example dias =
        /// 30. It sets every existing alert to 30 days and adds a 30-day alert for each product
        /// flagged with caducidades = 1 that has none. It then empties the alert sync queue and
        /// queues every alert row. The inserts come before the re-queue so new alerts are included.
        /// The truncate keeps each alert to one queue entry.
        /// </summary>
        public void actulizaConfiguracionLoteTodos(int dias)
        {
            try
            {
                using (SistemaVentasContext ctx = new SistemaVentasContext())
                {
                    string sql = $"update AlertaCaducidad set Dias = {dias}; " +
                                $"insert into AlertaCaducidad(IdProducto,Dias) select IdProducto,{dias} from productos where caducidades = 1 and IdProducto not in (select IdProducto from AlertaCaducidad); " +
                                $"truncate table SyncAlertaCaducidades; " +
                                $"insert into SyncAlertaCaducidades(IdAlertaCaducidades,Actualizar) select Id,0 from AlertaCaducidad;";
                    ctx.Database.ExecuteSqlRaw(sql);
                }
       
            }
            catch (Exception ex)
            {
                // Unlike the other methods, a failure here is only logged and shows no
                // notification.
                RegistroLogs.guardarGeneralesLog(ex.Message ?? "");
            }

        }

        /// <summary>
        /// Has no try/catch, so database errors propagate to the caller, which in nuevoLote and
        /// actLote means their own catch blocks. The long id is narrowed to int to fit
        /// IdCaducidades.
        /// </summary>
        public void RegistrarSync(long id, bool actualizar)
        {
            using (SistemaVentasContext ctx = new SistemaVentasContext())
            {
                SyncCaducidade sync = new SyncCaducidade()
                {
                    Actualizar = actualizar,
                    IdCaducidades = (int)id
                };
                ctx.SyncCaducidades.Add(sync);
                ctx.SaveChanges();
            }


        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see its exceptions. Each call handles
        /// at most ten queued rows, and repeated calls drain the rest.
        /// </summary>
        public async void Sincronizar()
        {
            List<SyncCaducidade> syncCaducidadee = new List<SyncCaducidade>();
            using(SistemaVentasContext ctx = new SistemaVentasContext())
            {
                // The queue is read in a context that is disposed before the loop, so each removal
                // below uses a fresh context that deletes the detached entity by its key.
                syncCaducidadee = ctx.SyncCaducidades.Take(10).ToList();
            }
            foreach (SyncCaducidade sync in syncCaducidadee)
            {
                try
                {
                    // GetLotePorId handles its own errors and can return null or an empty lot, and
                    // whatever it returns is pushed as is.
                    Caducidade caducidad = GetLotePorId(sync.IdCaducidades);
                    await SincronizacionSyncSistemaVentas.RegistrarActualizarCaducidad(caducidad);
                    using (SistemaVentasContext ctx = new SistemaVentasContext())
                    {
                        // Reached only after the push completes, so a failed push leaves the row
                        // queued for a later call.
                        ctx.SyncCaducidades.Remove(sync);
                        ctx.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    registroLogs.guardarGeneralesLog(e.Message);
                }
            }
        }

        /// <summary>
        /// Mirrors Sincronizar for alert settings. Each local alert is mapped to the remote entity
        /// type, tagged with the business id from application settings.
        /// </summary>
        public async void SincronizarAlertas()
        {
            List<SyncAlertaCaducidade> syncCaducidadee = new List<SyncAlertaCaducidade>();
            using (SistemaVentasContext ctx = new SistemaVentasContext())
            {
                syncCaducidadee = ctx.SyncAlertaCaducidades.Take(10).ToList();
            }
            foreach(SyncAlertaCaducidade sync in syncCaducidadee)
            {
                try
                {
                    // A null result for a missing alert makes the property access below throw.
                    // That exception is logged and the queue row is kept.
                    AlertaCaducidad caducidad = GetAlertaPorId(sync.IdAlertaCaducidades);
                    SistemaVentasWPF.Domain.SistemaVentasSync.EF.AlertaCaducidad AlertaCaducidad = new SistemaVentasWPF.Domain.SistemaVentasSync.EF.AlertaCaducidad()
                    {
                        IdNegocio  = Properties.Settings.Default.IdNegocioOnline,
                        IdProducto = caducidad.IdProducto,
                        Dias = caducidad.Dias
                        
                    };
                    await SincronizacionSyncSistemaVentas.RegistrarActualizarAlertaCaducidad(AlertaCaducidad);
                    using (SistemaVentasContext ctx = new SistemaVentasContext())
                    {
                        // Deleted only after the remote call returns, so a failed upload is
                        // retried on the next call.
                        ctx.SyncAlertaCaducidades.Remove(sync);
                        ctx.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    registroLogs.guardarGeneralesLog(e.Message);
                }
            }
        }
    }
}
