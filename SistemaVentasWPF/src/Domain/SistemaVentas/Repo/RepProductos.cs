/*
 * Reads and writes product rows through a new SistemaVentasContext opened and disposed inside each
 * method, so no change tracking carries over between calls and returned entities are detached.
 * Lists come from stored procedures run with FromSqlRaw, while single lookups and writes use LINQ
 * and the DbSet. Failed writes are logged through registroLogs and rethrown as a plain Exception
 * with a Spanish message. actualizarProducto can also rename a product's code: inside one
 * transaction it repoints rows in the related tables from the old code to the new one, then swaps
 * the product row itself.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using static System.Linq.Queryable;
using System.Linq;
using System.Reflection.Emit;
using System.Windows;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepProductos
    {
        /// <summary>
        /// Shared by every method of the instance, but used only in the catch blocks of
        /// nuevoProducto and actualizarProducto.
        /// </summary>
        RegistroLogs registroLogs = new RegistroLogs();
        public List<Producto> getProductos()
        {
            List<Producto> productos = new List<Producto>();
            using (var ctx = new SistemaVentasContext())
            {
                // The columns returned by ConsProductos must match the Producto entity mapping, or
                // materialization fails.
                productos = ctx.Productos.FromSqlRaw("EXEC ConsProductos").ToList();
            }
            return productos;
        }
        public ConsProductosFiltro getProductoReceta(string idproducto)
        {
            List<ConsProductosFiltro> resultado = new List<ConsProductosFiltro>();
            using (var ctx = new SistemaVentasContext())
            {
                // {0} is sent as a database parameter rather than spliced into the text, and a
                // null id becomes an empty string so the procedure always receives a value.
                resultado=ctx.ConsProductosFiltros.FromSqlRaw("EXEC ConsProductosFiltroParametros {0}", idproducto ?? "").ToList();
            }
            // Only the first row is kept, or null when the procedure returns nothing.
            return resultado.FirstOrDefault();
        }
        public List<ConsProductosFiltro> getProductosRecetas()
        {
            List<ConsProductosFiltro> productos=new List<ConsProductosFiltro>();
            using (var ctx = new SistemaVentasContext())
            {
                productos = ctx.ConsProductosFiltros.FromSqlRaw("EXEC ConsProductosFiltro").ToList();
            }
            return productos;
        }
        public Producto? getProducto(string id)
        {
            Producto producto = new Producto();
            using (var ctx = new SistemaVentasContext())
            {                
                // FirstOrDefault yields null when no row has this IdProducto.
                producto = ctx.Productos.Where(p => p.IdProducto == id).FirstOrDefault();
            }
            return producto;
        }
        public Producto? nuevoProducto(Producto nproducto)
        {
            Producto prod = new Producto();

            try {
                using (var ctx = new SistemaVentasContext())
                {
                    ctx.Productos.Add(nproducto);
                    ctx.SaveChanges();
                    // Re-reads the row by its code after the insert, so the returned value is null
                    // if no row with that code is found.
                    prod = ctx.Productos.Where(d => d.IdProducto == nproducto.IdProducto).FirstOrDefault();

                }
            }
            catch (System.Data.Entity.Core.EntitySqlException esex)
            {
                registroLogs.guardarGeneralesLog("RepProductos.nuevoProducto "+nproducto.IdProducto+" " +esex.Message);
                throw new Exception("error de sql " + esex.Message);
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException dbex)
            {
                registroLogs.guardarGeneralesLog("RepProductos.nuevoProducto " + nproducto.IdProducto + " " + dbex.Message);
                // Any DbUpdateException here is reported as a duplicate product, whatever its
                // actual cause; the full message goes to the log.
                throw new Exception("Producto ya se encuentra registrado " + dbex.Message + "RepProductos");
            }
            return prod;
        }
        public Producto actualizarProducto(Producto producto, string idProductoTemp="")
        {
            Producto prod = new Producto();

            try
            {
                using(var ctx =new SistemaVentasContext())
                {
                    // Find looks up by the primary key Id, not by IdProducto. The tracked entity's
                    // fields are overwritten below so SaveChanges emits an UPDATE.
                    Producto producto1 = ctx.Productos.Find(producto.Id);
                    producto1.Nombre = producto.Nombre;
                    producto1.Descripcion = producto.Descripcion;
                    producto1.Precio = producto.Precio;
                    producto1.ProductoSecundario = producto.ProductoSecundario;
                    // Subproducto is always cleared, whatever the incoming product holds.
                    producto1.Subproducto = "";
                    producto1.Caducidades = producto.Caducidades;
                    producto1.Inventario = producto.Inventario;
                    producto1.Gramaje = producto.Gramaje;
                    producto1.Costo = producto.Costo;
                    producto1.InventarioMax = producto.InventarioMax;
                    producto1.InventarioMin = producto.InventarioMin;
                    producto1.VentaIndividual = producto.VentaIndividual;
                    producto1.Marca = producto.Marca;
                    producto1.Existencia = producto.Existencia;
                    producto1.VentaNegativa = producto.VentaNegativa; 
                    try
                    {
                        // The raw updates and the later SaveChanges share this transaction, so a
                        // failure in any of them undoes all of them.
                        ctx.Database.BeginTransaction();
                        // The rename path runs only when an old code is given and it differs from
                        // the new one. Example: idProductoTemp "A1" and producto.IdProducto "B2"
                        // make the 11 statements below change every "A1" reference to "B2".
                        if(idProductoTemp!="" && !idProductoTemp.Equals(producto.IdProducto))
                        {
                            // ExecuteSqlInterpolated turns each interpolated value into a
                            // parameter.
                            ctx.Database.ExecuteSqlInterpolated($"update MovimientosInventario set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update Ticket set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update Cancelaciones set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update Reembolsos set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update Producto_Grupo set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            // DetalleRecetas references products through its SubProducto column
                            // rather than IdProducto.
                            ctx.Database.ExecuteSqlInterpolated($"UPDATE DetalleRecetas set SubProducto ={producto.IdProducto} where SubProducto= {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update detalleConteo set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update Caducidades set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update AlertaCaducidad set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update Descuentos set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            ctx.Database.ExecuteSqlInterpolated($"update SyncProductos set IdProducto={producto.IdProducto} where IdProducto = {idProductoTemp}");
                            // The row is deleted and re-inserted instead of updated in place. On
                            // this path the incoming object's values are inserted, so the field
                            // copies above only take effect when there is no rename.
                            ctx.Productos.Remove(producto1);
                            ctx.Productos.Add(producto);

                        }
                       

                        ctx.SaveChanges();
                        ctx.Database.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        // After the rollback, the original error survives only in the log; callers
                        // get a fixed message. That Exception is not caught by the outer handlers,
                        // which only see their two specific types thrown outside this inner block.
                        ctx.Database.RollbackTransaction();
                        registroLogs.guardarGeneralesLog("RepProductos.actualizarProducto " + producto.IdProducto + " " + ex.Message);
                        throw new Exception("Ocurrió un error al actualizar, contacte al su proveedor de sistema");
                    }
                    // Returns the caller's object as passed in, not a reloaded copy.
                    prod = producto;
                }
            }
            catch (System.Data.Entity.Core.EntitySqlException esex)
            {
                throw new Exception("error de sql " + esex.ToString());
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException dbex)
            {
                throw new Exception( dbex.Message);
            }
            return prod;
        }
        
        
        public void eliminarProducto(string codigo)
        {
            using (var ctx = new SistemaVentasContext())
            {
                // Deletes by product code, not by the Id key.
                Producto producto = ctx.Productos.Where(z => z.IdProducto == codigo).FirstOrDefault();
                ctx.Productos.Remove(producto);
                ctx.SaveChanges();
            }
        }
    }
}
