/*
 * Lists, reads, inserts, updates and deletes Producto rows, each call in its own fresh EF context
 * and each filtered by IdNegocio plus IdProducto where one is given. Failures go through the
 * shared RegistroLogs before being raised, but coverage differs: nuevoProducto and
 * registrarProducto log all three error kinds, actualizarProducto logs only non-database ones, and
 * the queries and eliminarProducto catch nothing. Returned entities are detached, so edits reach
 * the database only through actualizarProducto.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios
{
    public class RepoProductosSync
    {
        /// <summary>
        /// Created once per repository instance and shared by every method that logs; each
        /// guardarGeneralesLog call passes a single text line.
        /// </summary>
        RegistroLogs registroLogs = new RegistroLogs();
        /// <summary>
        /// Returns all rows for the IdNegocio, or an empty list when none match.
        /// </summary>
        public List<Producto> consultarProductos(int idNegocioOnline)
        {
            List<Producto> productos = new List<Producto>();
            using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
            {
                productos = dcontext.Productos.Where(d => d.IdNegocio == idNegocioOnline).ToList();
            }
            return productos;
        }
        /// <summary>
        /// Expects the pair to exist: FirstOrDefault yields null on no match and that null goes
        /// straight to Remove; with no try block any failure reaches the caller unlogged.
        /// </summary>
        public void eliminarProducto(string idProducto, int idNegocioOnline)
        {
            using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
            {
                    Producto mproduto = dcontext.Productos
.Where(d => d.IdNegocio == idNegocioOnline && d.IdProducto == idProducto).FirstOrDefault();
                dcontext.Productos.Remove(mproduto);
                dcontext.SaveChanges();
            }
        }
        /// <summary>
        /// Null when no row matches both ids; the initial new Producto is always overwritten.
        /// </summary>
        public Producto? consultarProducto(string idProducto, int idNegocioOnline)
        {
            Producto producto = new Producto();
            using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
            {
                producto = dcontext.Productos.Where(d => d.IdNegocio == idNegocioOnline && d.IdProducto == idProducto).FirstOrDefault();
            }
            return producto;
        }
        /// <summary>
        /// Adds the passed object, saves and reads the row back by IdProducto and IdNegocio; a
        /// failed save skips the read-back and is logged with the product id.
        /// </summary>
        public Producto nuevoProducto(Producto nproducto)
        {
            Producto nproducto2 = new Producto();
            try
            {
                using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
                    {
                        dcontext.Productos.Add(nproducto);
                        dcontext.SaveChanges();
                        nproducto2 = dcontext.Productos.Where(d=> d.IdProducto == nproducto.IdProducto && d.IdNegocio == nproducto.IdNegocio).FirstOrDefault();
                    }
            }
            catch (System.Data.Entity.Core.EntitySqlException sqle)
            {
                // Log text is method name, id and message, e.g. id A12 gives
                // "RepoProductosSync.nuevoProducto A12 " followed by the message.
                registroLogs.guardarGeneralesLog("RepoProductosSync.nuevoProducto " + nproducto.IdProducto + " " + sqle.Message);
                throw new Exception("error de sql " + sqle.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                registroLogs.guardarGeneralesLog("RepoProductosSync.nuevoProducto " + nproducto.IdProducto + " " + ex.Message);
                // Every DbUpdateException is reported as already registered, whatever its cause;
                // the general catch below does not catch this new Exception, so it is logged once.
                throw new Exception("Producto ya se encuentra registrado " + ex.Message);

            }
            catch(Exception ex)
            {
                // Any other error is logged and raised.
                registroLogs.guardarGeneralesLog(ex.Message + (ex.InnerException != null ? ex.InnerException.Message : ""));
                // Bare throw keeps the original exception and stack trace, unlike the two catches
                // above that replace it.
                throw;
            }
            return nproducto2;
        }
        /// <summary>
        /// Finds the row by IdProducto and IdNegocio and copies the fields below onto it; the two
        /// ids themselves are never written.
        /// </summary>
        public Producto actualizarProducto(Producto producto)
        {
            Producto mproducto = new Producto();
            try
            {
                using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
                {
                    var regEditar = dcontext.Productos
.Where(d => d.IdProducto.Equals(producto.IdProducto) && d.IdNegocio == producto.IdNegocio).FirstOrDefault();
                    if (regEditar != null)
                    {
                        // Exactly fifteen fields are copied; a Producto property left out of this
                        // list keeps its stored value on update.
                        regEditar.Nombre = producto.Nombre;
                        regEditar.Descripcion = producto.Descripcion;
                        regEditar.Precio = producto.Precio;
                        regEditar.ProductoSecundario = producto.ProductoSecundario;
                        regEditar.Subproducto = producto.Subproducto;
                        regEditar.Caducidades = producto.Caducidades;
                        regEditar.Inventario = producto.Inventario;
                        regEditar.Gramaje = producto.Gramaje;
                        regEditar.Costo = producto.Costo;
                        regEditar.InventarioMax = producto.InventarioMax;
                        regEditar.InventarioMin = producto.InventarioMin;
                        regEditar.VentaIndividual = producto.VentaIndividual;
                        regEditar.Marca = producto.Marca;
                        regEditar.Existencia = producto.Existencia;
                        regEditar.VentaNegativa = producto.VentaNegativa;
                        dcontext.SaveChanges();
                    }
                    // Null when no row matched; a general error is logged and raised.
                    mproducto = regEditar;
                }
            }
            catch (System.Data.Entity.Core.EntitySqlException sqle)
            {
                // Neither database catch in this method logs; they only rewrap, and the general
                // catch below does not see what they throw.
                throw new Exception("error de sql " + sqle);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                // Message and inner message are joined without a separator, e.g. "Save failed."
                // and "Timeout" log as "Save failed.Timeout".
                registroLogs.guardarGeneralesLog(ex.Message + (ex.InnerException != null ? ex.InnerException.Message : ""));
                throw;
            }
            return mproducto;
        }
        /// <summary>
        /// Same add, save and read-back steps as nuevoProducto; the DbUpdateException is rethrown
        /// with only its own message, without the already-registered prefix.
        /// </summary>
        public Producto registrarProducto(Producto producto)
        {
            Producto nproducto = new Producto();
            try
            {
                using (melranexc_sistemaventasSyncContext dcontext = new melranexc_sistemaventasSyncContext())
                {
                    dcontext.Productos.Add(producto);
                    dcontext.SaveChanges();
                    nproducto = dcontext.Productos.Where(d => d.IdProducto.Equals(producto.IdProducto) && d.IdNegocio == producto.IdNegocio).FirstOrDefault();
                }
            }
            catch (System.Data.Entity.Core.EntitySqlException sqle)
            {
                registroLogs.guardarGeneralesLog("RepoProductosSync.registrarProducto " + producto.IdProducto + " " + sqle.Message);
                throw new Exception("error de sql " + sqle.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                registroLogs.guardarGeneralesLog("RepoProductosSync.registrarProducto " + producto.IdProducto + " " + ex.Message);
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                // Errors other than the two database ones are logged and raised.
                registroLogs.guardarGeneralesLog(ex.Message + (ex.InnerException != null ? ex.InnerException.Message : ""));
                throw;
            }
            // Null if the read-back after a successful save finds no row.
            return nproducto;
        }
    }
}
