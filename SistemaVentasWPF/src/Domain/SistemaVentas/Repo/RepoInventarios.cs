/*
 * Reads the inventory movement history of a product and records stock entries, withdrawals and
 * plain movement rows. Reading goes through the ConsMovimientos procedure, and each row then gets
 * a display label and an icon key taken from its numeric movement type. Writing goes straight to
 * SQL through procedures or an INSERT, with no change tracking involved.
 */
using Microsoft.Data.SqlClient;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoInventarios
    {
        public List<MovimientosInventarioProcedimiento> movimientosInventarios(string codigo)
        {
            List<MovimientosInventarioProcedimiento> movimientos = new List<MovimientosInventarioProcedimiento>();
            using (var db = new SistemaVentasContext())
            {
                string consulta = "exec ConsMovimientos {0}";
                // The {0} placeholder makes codigo a database parameter rather than text inside
                // the statement.
                var MovimientosConsultados = db.MovimientosInventariosProcedimientos.FromSqlRaw(consulta, codigo).ToList();
                foreach (var item in MovimientosConsultados)
                {
                    // Types 1 to 4 map to entry, exit, sale and update, while 5 and 6 share the
                    // cancellation label. This loop leaves Mov and Icono unset for any other
                    // value.
                    if (item.Movimiento == 1)
                    {
                        item.Mov = "Entrada";
                        item.Icono = "Solid_SignInAlt";
                    }
                    else if (item.Movimiento == 2)
                    {
                        item.Mov = "Salida";
                        item.Icono = "Solid_SignOutAlt";
                    }
                    else if (item.Movimiento == 3)
                    {
                        item.Mov = "Venta";
                        item.Icono = "Solid_Donate";
                    }//Movimiento 4 Actualización
                    else if (item.Movimiento == 4)
                    {
                        item.Mov = "Actualización";
                        item.Icono = "Solid_Sync";
                    }
                    else if (item.Movimiento == 5 || item.Movimiento == 6)
                    {
                        item.Mov = "Cancelación";
                        item.Icono = "Solid_Receipt";
                    }
                }
                movimientos = MovimientosConsultados;
            }
            return movimientos;
        }
        public void RegInventario(MovimientosInventario inventario)
        {
            using (var db = new SistemaVentasContext())
            {
                // ExecuteSqlInterpolated turns each interpolated value into a parameter, and the
                // statement runs at once without SaveChanges. The five arguments must stay in the
                // order the IngresarInventario procedure declares them.
                db.Database.ExecuteSqlInterpolated($"IngresarInventario {inventario.IdProducto},{inventario.NomUsuario},{inventario.Movimiento},{inventario.FechaMovimiento},{inventario.Cantidad}");
            }
        }
        public void RetirarInventario(MovimientosInventario inventario)
        {
            using (var db = new SistemaVentasContext())
            {
                db.Database.ExecuteSqlInterpolated($"RetirarInventario {inventario.IdProducto},{inventario.NomUsuario},{inventario.Movimiento},{inventario.FechaMovimiento},{inventario.Cantidad}");
            }
        }
        public void RegistrarMovimiento(MovimientosInventario movimiento)
        {
            using (var db = new SistemaVentasContext())
            {
                // With no column list, the five values fill the table's columns by position, so
                // their order must match the MovimientosInventario table definition.
                db.Database.ExecuteSqlInterpolated($"insert MovimientosInventario values({movimiento.IdProducto},{movimiento.NomUsuario},{movimiento.Movimiento},{movimiento.FechaMovimiento},{movimiento.Cantidad})");
            }
        }

    }
}
