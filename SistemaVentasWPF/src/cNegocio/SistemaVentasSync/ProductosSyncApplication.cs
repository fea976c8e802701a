/*
 * Maps local products to the cloud Producto shape, stamped with the online business id, and
 * forwards them to RepoProductosSync to insert or update; deletion and the two lookups pass the
 * product code and business id straight to the same repository.
 */
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios;
using System;
using System.Collections.Generic;
using VentasEF = SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.cNegocio.SistemaVentasSync
{
    public class ProductosSyncApplication
    {
        RepoProductosSync repoProductosSync = new RepoProductosSync();

        public ProductosSyncApplication()
        {
        }
        public void eliminarProducto(string idProducto, int IdNegocioOnline)
        {
           repoProductosSync.eliminarProducto(idProducto, IdNegocioOnline);
        }

        public List<Producto> consultarProductos(int IdNegocioOnline)
        {
            return repoProductosSync.consultarProductos(IdNegocioOnline);

        }

        /// <summary>
        /// Any repository exception is replaced by a plain Exception carrying only its message, so
        /// callers can't tell the original exception type.
        /// </summary>
        public Producto consultarProducto(string idProducto, int IdNegocioOnline)
        {

            try
            {
                return repoProductosSync.consultarProducto(idProducto, IdNegocioOnline);
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }


        }

        /// <summary>
        /// Gramaje, Costo, Inventario, InventarioMax, InventarioMin and VentaIndividual go through
        /// casts, and where a source field is nullable a null makes its cast throw; Precio,
        /// Existencia, Caducidades and VentaNegativa are copied as they are.
        /// </summary>
        public Producto actualizarProducto( VentasEF.Producto producto, int IdNegocioOnline)
        {
            // A fresh object is built, so the local entity itself is never handed to the cloud
            // repository.
            Producto ProductoPush = new Producto();
            ProductoPush.IdProducto = producto.IdProducto;
            ProductoPush.Subproducto = producto.Subproducto;
            ProductoPush.ProductoSecundario = producto.ProductoSecundario;
            ProductoPush.Precio = producto.Precio;
            ProductoPush.Gramaje = (bool)producto.Gramaje;
            ProductoPush.Caducidades = producto.Caducidades;
            ProductoPush.Costo = (double)producto.Costo;
            ProductoPush.Existencia = producto.Existencia;
            ProductoPush.Descripcion = producto.Descripcion;
            ProductoPush.IdNegocio = IdNegocioOnline;
            ProductoPush.Inventario = (bool)producto.Inventario;
            ProductoPush.InventarioMax = (int)producto.InventarioMax;
            ProductoPush.InventarioMin = (int)producto.InventarioMin;
            ProductoPush.VentaIndividual = (bool)producto.VentaIndividual;
            ProductoPush.Marca = producto.Marca;
            ProductoPush.Nombre = producto.Nombre;
            ProductoPush.VentaNegativa = producto.VentaNegativa;


            return repoProductosSync.actualizarProducto(ProductoPush);
        }
        
        /// <summary>
        /// Builds the same object as actualizarProducto and inserts it instead of updating.
        /// </summary>
        public Producto registrarProducto( VentasEF.Producto producto, int IdNegocioOnline)
        {
           Producto ProductoPush = new Producto();
            ProductoPush.IdProducto = producto.IdProducto;
            ProductoPush.Subproducto = producto.Subproducto;
            ProductoPush.ProductoSecundario = producto.ProductoSecundario;
            ProductoPush.Precio = producto.Precio;
            ProductoPush.Gramaje = (bool)producto.Gramaje;
            ProductoPush.Caducidades = producto.Caducidades;
            ProductoPush.Costo = (double)producto.Costo;
            ProductoPush.Existencia = producto.Existencia;
            ProductoPush.Descripcion = producto.Descripcion;
            ProductoPush.IdNegocio = IdNegocioOnline;
            ProductoPush.Inventario = (bool)producto.Inventario;
            ProductoPush.InventarioMax = (int)producto.InventarioMax;
            ProductoPush.InventarioMin = (int)producto.InventarioMin;
            ProductoPush.VentaIndividual = (bool)producto.VentaIndividual;
            ProductoPush.Marca = producto.Marca;
            ProductoPush.Nombre = producto.Nombre;
            ProductoPush.VentaNegativa = producto.VentaNegativa;
            

            return repoProductosSync.registrarProducto(ProductoPush);
        }


    }
}
