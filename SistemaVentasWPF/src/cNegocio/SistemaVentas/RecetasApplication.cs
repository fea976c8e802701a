/*
 * Handles recetas, which are built from detail lines pointing to sub-products, and their cloud
 * copy. Creating or updating a receta writes it locally and, with Sincronizar on, adds a
 * SyncReceta row with Actualizar false; detail-line writes pass the same setting to the
 * repository. SincronizarRecetas and SincronizarDetalleRecetas each take up to ten queued rows,
 * push them to the cloud service and delete each row once it is handled. Recetas share sale codes
 * with products, which nuevaReceta enforces and ProductosApplication relies on when a code is not
 * a product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Properties;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class RecetasApplication
    {
        private RepoRecetas repoRecetas = new RepoRecetas();
        private RepProductos repProductos = new RepProductos();
        private RegistroLogs registroLogs = new RegistroLogs();
        private Servicios.SincronizacionSyncSistemaVentas SincronizacionSyncSistemaVentas = new Servicios.SincronizacionSyncSistemaVentas();

        public List<Receta> getRecetas()
        {
            return repoRecetas.getRecetas();
        }


        public Receta nuevaReceta(Receta nReceta)
        {
            Receta receta;
            Producto producto = repProductos.getProducto(nReceta.IdProducto);
            Receta recetaProducto = repoRecetas.GetRecetaporIdProducto(nReceta.IdProducto);
            // A sale code must be unique across products and recetas, so creation is refused if
            // either table already has it; the check and the insert are separate calls.
            if (producto == null && recetaProducto == null)
            {
                 receta = repoRecetas.nuevaReceta(nReceta);
            }
            else
            {
                throw new Exception("El código de venta ya se encuentra registrado como otro producto o receta");
            }

            try
            {
                if (Settings.Default.Sincronizar == true)
                {
                    // The queue row is written in its own context after the receta is stored; if
                    // that write fails, the receta still exists locally but is not queued, and
                    // only the log records it.
                    using (SistemaVentasContext db = new SistemaVentasContext())
                    {
                        db.SyncRecetas.Add(new SyncReceta { Actualizar = false, IdReceta = receta.IdReceta });
                        db.SaveChanges();
                    }
                }

            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message);
            }
            return receta;
        }

        public Receta actualizarReceta(Receta actReceta)
        {
            Receta receta = repoRecetas.actualizarReceta(actReceta);

            try
            {
                if (Settings.Default.Sincronizar == true)
                {
                    
                    using (SistemaVentasContext db = new SistemaVentasContext())
                    {
                        // Updates also queue a row with Actualizar false, because the sync sends
                        // both registration and update through one call.
                        db.SyncRecetas.Add(new SyncReceta { Actualizar = false, IdReceta = receta.IdReceta });
                        db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message);
            }

            return receta;
        }

        public Receta getRecetaPorIdProducto(string idProducto)
        {            
            return repoRecetas.GetRecetaporIdProducto(idProducto);
        }
        public Receta getRecetaPorIdReceta(int idReceta)
        {            
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                return db.Recetas.Where(d => d.IdReceta == idReceta).FirstOrDefault();
            }
        }
        public List<ConsDetalleReceta> detalleRecetas(int idReceta){
            return repoRecetas.detalleReceta(idReceta);
        }

        public bool registrarDetalle(DetalleReceta detalleReceta){
           return repoRecetas.agregarDetalle(detalleReceta, Settings.Default.Sincronizar);
        }

        public DetalleReceta consDetalle_Producto_Receta(int receta, string producto){
            return repoRecetas.consDetalle_Producto_Receta(receta, producto);
        }

        public DetalleReceta GetDetalleReceta(int IdDetalleReceta)
        {
            // The initial instance is replaced by the query result, so the method returns null for
            // an unknown id.
            DetalleReceta detalleReceta = new DetalleReceta();
            
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                detalleReceta = db.DetalleRecetas.Where(d => d.IdDetalleReceta == IdDetalleReceta).FirstOrDefault();
            }

            return detalleReceta;
        }

        public DetalleReceta actDetalle(DetalleReceta actDetalle)
        {
            return repoRecetas.actDetalle(actDetalle, Settings.Default.Sincronizar);
        }
        public void EliminarDetalle(int idDetalle)
        {
            repoRecetas.eliminarDetalle(idDetalle, Settings.Default.Sincronizar);
        }
        public void EliminarReceta(int idReceta)
        {
            repoRecetas.eliminarReceta(idReceta, Settings.Default.Sincronizar);
        }

        public List<Producto> ConsultarProductosDeReceta(int idReceta)
        {
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                // Works in two queries: first the sub-product codes of the receta's detail lines,
                // then the products with those codes; codes with no matching product are left out.
                List<string> productosDeReceta = db.DetalleRecetas.Where(d => d.IdReceta == idReceta).Select(d => d.SubProducto).ToList();

                return db.Productos.Where(d => productosDeReceta.Contains(d.IdProducto)).ToList();
            }
        }

        /// <summary>
        /// As async void it cannot be awaited by callers; at most ten queue rows are handled per
        /// call, and later rows wait for further calls.
        /// </summary>
        public async void SincronizarRecetas()
        {
            List<SyncReceta> sincronizar = new List<SyncReceta>();
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                sincronizar = db.SyncRecetas.Take(10).ToList<SyncReceta>();
            }

            foreach (SyncReceta syncReceta in sincronizar)
            {
                try
                {
                    Receta receta = getRecetaPorIdReceta(syncReceta.IdReceta);
                    // A row whose receta no longer exists locally is removed below without any
                    // cloud call.
                    if (receta != null)
                    {
                       
                        // Actualizar true sends a delete to the cloud; false sends the receta for
                        // registration or update.
                        if (syncReceta.Actualizar == true)
                        {
                            await SincronizacionSyncSistemaVentas.EliminarReceta(receta.IdReceta);
                        }
                        else
                        {
                            await SincronizacionSyncSistemaVentas.RegistrarActualizarReceta(receta);
                        }
                    }
                    // The row is removed only after the cloud call returns; if that call throws,
                    // the catch leaves the row queued for the next run.
                    using (SistemaVentasContext db = new SistemaVentasContext())
                    {
                        db.SyncRecetas.Remove(syncReceta);
                        db.SaveChanges();
                    }
                    
                }
                catch (Exception ex)
                {
                    registroLogs.guardarGeneralesLog(ex.Message);
                }
            }
            
        }

        /// <summary>
        /// Follows the same queue pattern for detail lines: up to ten rows, a delete when
        /// Actualizar is true, register or update otherwise, and the row removed after success.
        /// </summary>
        public async void SincronizarDetalleRecetas()
        {
            List<SyncDetalleReceta> sincronizar = new List<SyncDetalleReceta>();
            using (SistemaVentasContext db = new SistemaVentasContext())
            {
                sincronizar = db.SyncDetalleRecetas.Take(10).ToList<SyncDetalleReceta>();
            }

            foreach (SyncDetalleReceta sync in sincronizar)
            {
                try
                {
                    DetalleReceta det = GetDetalleReceta(sync.IdDetalleReceta);
                    if(det != null)
                    {                       
                        if (sync.Actualizar == true)
                        {
                            await SincronizacionSyncSistemaVentas.EliminarDetalleReceta(sync.IdDetalleReceta);       
                        }
                        else
                        {
                            await SincronizacionSyncSistemaVentas.RegistrarActualizarDetalleReceta(det);
                        }
                    }

                    using (SistemaVentasContext db = new SistemaVentasContext())
                    {
                        db.SyncDetalleRecetas.Remove(sync);
                        db.SaveChanges();
                    }
                }
                catch (Exception ex)
                {
                    registroLogs.guardarGeneralesLog(ex.Message);
                }
            }
        }
        
    }



}
