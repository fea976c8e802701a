/*
 * Manages the product catalogue in the local store and, when the Sincronizar setting is on, copies
 * each create, update and delete to a cloud copy keyed by the business's IdNegocioOnline. Local
 * writes run first, and their errors reach the caller. Cloud errors are logged, and for create and
 * update they become SyncProducto queue entries. SincronizarProductos later drains that queue and
 * decides for each entry whether the cloud needs an update or a new registration. Lookups can also
 * fall back to recetas, so a sale code may resolve to either a product or a receta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentasSync;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Properties;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class ProductosApplication
    {
        private RepProductos repProductos = new RepProductos();
        private RepoTickets repoTickets = new RepoTickets();
        /// <summary>
        /// Local queue of products whose cloud write failed; nuevoProducto and actualizaProducto
        /// fill it and SincronizarProductos empties it.
        /// </summary>
        private RepoSyncProducto repoSyncProducto = new RepoSyncProducto();
        private RecetasApplication recetasApplication = new RecetasApplication();
        private ProductosSyncApplication syncProducto = new ProductosSyncApplication();
        private NegocioApplication negocioApplication = new NegocioApplication();
        private SistemaVentasWPF.cNegocio.Servicios.RegistroLogs registroLogs = new SistemaVentasWPF.cNegocio.Servicios.RegistroLogs();

        public List<Producto> mostrarProductos()
        {
            return repProductos.getProductos();
        }

        public List<ConsProductosFiltro> MostrarProductosRecetas()
        {
            return repProductos.getProductosRecetas();
        }
        public ConsProductosFiltro MostrarProductoReceta(string idproducto)
        {
            return repProductos.getProductoReceta(idproducto);
        }

        public Producto detalleProducto(string id)
        {
            return repProductos.getProducto(id);
        }

        /// <summary>
        /// Resolves a sale code first as a product and then as a receta, so the caller gets a
        /// Producto in both cases, or null when neither matches.
        /// </summary>
        public Producto buscarProductooReceta(string id)
        {
            Producto producto = repProductos.getProducto(id);
            if (producto != null)
            {
                return producto;
            }
            else
            {
                Receta receta = recetasApplication.getRecetaPorIdProducto(id);
                if (receta != null)
                {
                    // The receta is wrapped as a Producto carrying only its code, price and name,
                    // with Gramaje set to false; other fields keep their defaults.
                    producto = new Producto { IdProducto = receta.IdProducto ,  
                        Precio = receta.Precio, 
                        Nombre = receta.Nombre, 
                        Gramaje = false };
                    return producto;
                }
                else
                {
                    return null;                   
                }
            }
         
        }


        public Producto nuevoProducto(Producto nProducto)
        {
            // The local insert runs outside the try, so its failure reaches the caller and nothing
            // is queued.
            Producto producto = repProductos.nuevoProducto(nProducto);
            try
            {
                if (Settings.Default.Sincronizar == true)
                {
                    syncProducto.registrarProducto(nProducto, negocioApplication.GetNegocio().IdNegocioOnline.Value);
                }
                
            }
            catch (Exception ex)
            {
                // Actualizar false marks the entry as a pending registration; SincronizarProductos
                // recomputes the flag anyway from what the cloud holds.
                SyncProducto sync = new SyncProducto { IdProducto = nProducto.IdProducto, Actualizar = false };
                repoSyncProducto.Registrar(sync);
                registroLogs.guardarGeneralesLog(ex.Message);
            }
            return producto;
        }

        public Producto actualizaProducto(Producto actProdcuto, string idProductoTemp = "")
        {
            Producto producto = repProductos.actualizarProducto(actProdcuto, idProductoTemp);
            SyncProducto sync = new SyncProducto { IdProducto = actProdcuto.IdProducto, Actualizar = true };
            SistemaVentasWPF.Domain.SistemaVentasSync.EF.Producto productoSync = null;
            try
            {
                
                if (Settings.Default.Sincronizar == true)
                {
                    // Read only when syncing, so a business with no IdNegocioOnline can still
                    // update its products.
                    int negocio = negocioApplication.GetNegocio().IdNegocioOnline.Value;
                    productoSync = syncProducto.consultarProducto(actProdcuto.IdProducto, negocio);
                    // When the product was saved under a code other than a non-empty
                    // idProductoTemp, the cloud entry still under idProductoTemp is deleted so the
                    // cloud does not keep both codes.
                    if (idProductoTemp != "" && !idProductoTemp.Equals(producto.IdProducto)
                        && syncProducto.consultarProducto(idProductoTemp, negocio) != null)
                    {
                        syncProducto.eliminarProducto(idProductoTemp, negocio);
                    }

                    // A product missing from the cloud cannot be updated there, so the throw lands
                    // in the catch, which queues it with Actualizar false as a registration.
                    if (productoSync == null)
                    {
                        sync.Actualizar = false;
                        throw new Exception($"{DateTime.Now} : Producto {actProdcuto.IdProducto} {actProdcuto.Nombre} no existe en la nube");
                    }
                    else
                    {
                        syncProducto.actualizarProducto(actProdcuto, negocio);
                    }

                }
            }
            catch (Exception ex)
            {
                // Only one queue entry per product is kept; if one already exists, its Actualizar
                // flag is left as it was.
                if (repoSyncProducto.Buscar(sync.IdProducto) == null)
                {
                    repoSyncProducto.Registrar(sync);
                }
                registroLogs.guardarGeneralesLog(ex.Message);
            }

            return producto;
        }

        /// <summary>
        /// Errors from the local delete reach the caller; errors from the cloud delete are logged
        /// and swallowed.
        /// </summary>
        public void EliminarProducto(string codigo)
        {
            repProductos.eliminarProducto(codigo);
            try
            {
                if (Settings.Default.Sincronizar == true)
                {
                    syncProducto.eliminarProducto(codigo, negocioApplication.GetNegocio().IdNegocioOnline.Value);
                }
                
            }
            catch (Exception ex)
            {
                registroLogs.guardarGeneralesLog(ex.Message);
            }

        }

        public List<Producto> productosSinVentas() {
            try
            {
                // The range runs from the start of 2000 to tomorrow, so every sale up to and
                // including today counts; the Codigo of each sale line is matched against
                // IdProducto.
                var productosVendidos = repoTickets.detalleDeVentas(Convert.ToDateTime("2000/01/01"), DateTime.Now.AddDays(1))
                    .Select(x => x.Codigo)
                    .ToArray();

                // Example: with products A, B and C and sales of A only, B and C are returned.
                return repProductos.getProductos().Where(d => !productosVendidos.Contains(d.IdProducto)).ToList();
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// async void: callers cannot await it or observe exceptions, so every failure must be
        /// handled in the catches below.
        /// </summary>
        public async void SincronizarProductos()
        {
            try
            {
                // The queue and the business id are read once; an error here, such as a null
                // IdNegocioOnline, ends the whole run and is logged below.
                var syncProductos = repoSyncProducto.consultarSyncs();
                var idNegocio = negocioApplication.GetNegocio().IdNegocioOnline.Value;
                foreach (var sync in syncProductos)
                {
                    // Each entry has its own try, so one failing product does not hold back the rest.
                    try
                    {
                        Producto producto = detalleProducto(sync.IdProducto);
                        var prodSync = syncProducto.consultarProducto(sync.IdProducto, idNegocio);

                        // The cloud state, not the stored flag, decides the action: present means
                        // update, absent means register.
                        sync.Actualizar = prodSync != null;

                        // The lookup of the queue row is created unstarted and only started after
                        // the cloud call succeeds, so a failed cloud write throws before the row
                        // is deleted and the entry stays queued for the next run.
                        var task = new System.Threading.Tasks.Task<SyncProducto>(() => repoSyncProducto.Buscar(sync.IdProducto));
                        if (sync.Actualizar.Value)
                        {
                            syncProducto.actualizarProducto(producto, idNegocio);
                        }
                        else
                        {
                            syncProducto.registrarProducto(producto, idNegocio);
                        }

                        #region eliminarSync
                        task.Start();
                        var sinc = await task;
                        repoSyncProducto.Eliminar(sinc);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The inner exception text is appended so the cause of a wrapped exception
                        // is logged too.
                        string exM = ex.InnerException != null ? ex.InnerException.Message : "";
                        registroLogs.guardarGeneralesLog(ex.Message + exM);
                    }

                }

            }
            catch (Exception ex)
            {
                string exM = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog(ex.Message + exM);
            }
        }

    }



}
