/*
 * Applies an inventory movement through the repository operation chosen by its movement code. When
 * the Sincronizar setting is on, it then queues rows that mark the product and the movement for
 * synchronization. The product lookup comes first, so a failure there stops the movement before
 * anything is written.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Properties;
using System.Collections.Generic;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class InventarioApplication
    {
        RepoInventarios repoInventarios = new RepoInventarios();
        CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        ProductosApplication productosApplication = new ProductosApplication();
        public List<MovimientosInventarioProcedimiento> getMovimientos(string Codigo)
        {
            return repoInventarios.movimientosInventarios(Codigo);
        }
        public void registrarInventario(MovimientosInventario inventario)
        {
            // The result is discarded; the call only loads the product detail, and any exception
            // it raises aborts the whole registration.
            _ = productosApplication.detalleProducto(inventario.IdProducto).Caducidades;
            // Codes 1, 5 and 6 go to RegInventario, 2 and 3 to RetirarInventario, and 4 to
            // RegistrarMovimiento. Any other code writes no movement but still reaches the sync
            // step below.
            if(inventario.Movimiento == 1 || inventario.Movimiento == 5 ||(inventario.Movimiento == 6))
            {
                repoInventarios.RegInventario(inventario);
            }
            else if (inventario.Movimiento == 2 || inventario.Movimiento == 3)
            {
                repoInventarios.RetirarInventario(inventario);
            }
            else if(inventario.Movimiento == 4)
            {
                repoInventarios.RegistrarMovimiento(inventario);
            }
            // Both sync rows are saved with one SaveChanges: the movement row with Actualizar
            // false and the product row with Actualizar true.
            if(Settings.Default.Sincronizar == true)
            {
                using (SistemaVentasContext _context = new SistemaVentasContext())
                {
                    _context.SyncMovimientosInventarios.Add(new SyncMovimientosInventario()
                    {
                        IdProducto = inventario.IdProducto,
                        FechaMovimiento = inventario.FechaMovimiento,
                        Actualizar = false
                    });
                    _context.SyncProductos.Add(new SyncProducto()
                    {
                        IdProducto = inventario.IdProducto,
                        Actualizar = true
                    });
                    _context.SaveChanges();
                }
            }
        }
    }
}
