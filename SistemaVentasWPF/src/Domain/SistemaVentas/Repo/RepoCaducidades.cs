/*
 * Reads and writes product lots with expiry dates, and the per-product number of alert days,
 * through Entity Framework Core. Each method opens its own context, so no tracked entities carry
 * over between calls. configuracionAlerta builds the alert list by left-joining expiry-tracked
 * products to their alert rows, and productosPorCaducar matches dated lots against that list in
 * memory. actualizarLote changes a lot inside a transaction and can record an inventory movement
 * before committing. actConfiguracionAlerta updates an existing alert row, or passes a new one to
 * creaAlertaCaducidad to insert.
 */
using Microsoft.Data.Sql;
using Microsoft.EntityFrameworkCore.Storage;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoCaducidades
    {
        /// <summary>
        /// Product lookups used only by configuracionAlerta; the inventory repository below is used
        /// only by actualizarLote.
        /// </summary>
        RepProductos repProductos = new RepProductos();
        RepoInventarios repoInventarios = new RepoInventarios();
        /// <summary>
        /// Returns every lot stored for the product code, or an empty list when it has none.
        /// </summary>
        public List<Caducidade> getLotes(string Codigo)
        {
           
           List <Caducidade> results = new List<Caducidade>();
            
            using (var db = new SistemaVentasContext())
            {
                results = db.Caducidades.Where(d => d.IdProducto == Codigo).ToList();
            }
            return results;
        }

        public List<Caducidade> getTodosLotes()
        {
            List<Caducidade> results = new List<Caducidade>();

            using (var db = new SistemaVentasContext())
            {
                results = db.Caducidades.ToList();
            }
            return results;
        }

        /// <summary>
        /// The instance created below is replaced by the query result, so callers get null when no
        /// lot has both this product code and this lot.
        /// </summary>
        public Caducidade getLote(string Codigo, string Lote)
        {

            Caducidade result= new Caducidade();

            using (var db = new SistemaVentasContext())
            {
                result = db.Caducidades.Where(d => d.IdProducto == Codigo && d.Lote == Lote).FirstOrDefault();
            }
            return result;
        }

        /// <summary>
        /// Entity SQL and database update failures are rethrown as a plain Exception with the
        /// original message appended, so callers cannot catch the original exception types.
        /// </summary>
        public Caducidade nuevoLote(Caducidade nCaducidade)
        {
            Caducidade result = new Caducidade();
            try
            {
                using(var db = new EF.SistemaVentasContext())
                {
                    db.Caducidades.Add(nCaducidade);
                    db.SaveChanges();
                     // Re-reads the saved row by product and lot. If several rows share that pair,
                     // the one returned is not defined.
                     result = db.Caducidades.Where(d => d.IdProducto == nCaducidade.IdProducto && d.Lote==nCaducidade.Lote).FirstOrDefault();
                  
                }
                
            }
            catch (System.Data.Entity.Core.EntitySqlException e) { throw new System.Exception("error de sql " + e.Message); }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException e) { throw new System.Exception("Usuario ya se encuentra registrado " + e.Message); }

            return result;
        }

        public Caducidade actualizarLote(Caducidade actCaducidade, bool cambiarInventario=false)
        {
            Caducidade result = new Caducidade();
            try
            {
                using(var db = new EF.SistemaVentasContext())
                {
                    using (var Transaccion = db.Database.BeginTransaction())
                    {
                        try
                        {
                            // The lot is found by product and lot. When none matches, existente is
                            // null and the next line throws, which ends in the catch below.
                            var existente = db.Caducidades.Where(d => d.IdProducto == actCaducidade.IdProducto && d.Lote == actCaducidade.Lote).FirstOrDefault();
                            existente.FechaCaducidad = actCaducidade.FechaCaducidad;
                            // This writes back the same lot value used for the lookup, so this
                            // method cannot change a lot's number.
                            existente.Lote = actCaducidade.Lote;
                            existente.Existencia = actCaducidade.Existencia;
                            db.Entry(existente).State= Microsoft.EntityFrameworkCore.EntityState.Modified;
                            db.SaveChanges();
                             result = db.Caducidades.Where(d => d.IdProducto == actCaducidade.IdProducto && d.Lote == actCaducidade.Lote).FirstOrDefault();
                          if (cambiarInventario)
                            {
                                // The movement quantity is the lot's new Existencia, not the
                                // difference from the old value. It uses movement type 4, the user
                                // name from the settings and the current time.
                                repoInventarios.RegistrarMovimiento(new MovimientosInventario
                                {
                                    Cantidad = existente.Existencia,
                                    Movimiento = 4,
                                    IdProducto = existente.IdProducto,
                                    NomUsuario = Settings.Default.NombreUsuario,
                                    FechaMovimiento = System.DateTime.Now,
                                });
                            }
                            Transaccion.Commit();
                        }
                        catch
                        {
                            // Any failure in the body is rolled back and surfaces only as this
                            // generic message, without the original exception attached. The outer
                            // catch clauses therefore never see exceptions raised here.
                            Transaccion.Rollback();
                            throw new System.Exception("Ocurrió un error favor de contactar al encargado del sistema");
                        }
                    }


                   
                }
                
            }
            catch (System.Data.Entity.Core.EntitySqlException e) { throw new System.Exception("error de sql " + e.Message); }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException e) { throw new System.Exception("Usuario ya se encuentra registrado " + e.Message); }
            return result;
        }

        public List<Caducidade> configuracionAlerta()
        {
            List<Caducidade> resultado = new List<Caducidade>();
            using (var b = new EF.SistemaVentasContext())
            {
                // Left join: a product flagged for expiry tracking but without an alert row still
                // appears, with Dias set to 0.
                resultado =
             (from a in repProductos.getProductos().Where(d => d.Caducidades == true)
         
              join tbl in b.AlertaCaducidads on a.IdProducto equals tbl.IdProducto into LEFTJOINS
              from x in LEFTJOINS.DefaultIfEmpty()
              select new Caducidade()
              {
                  IdProducto = a.IdProducto,
                  Nombre = a.Nombre,
                  Dias = x == null ? 0 : x.Dias,
                  Existencia= a.Existencia
              }).ToList();
            }
            return resultado;
        }

        /// <summary>
        /// The lots whose expiry date falls within their product's alert days (or has passed),
        /// soonest first, with the product's name and days.
        /// </summary>
        public List<Caducidade> productosPorCaducar()
        {
            var alertas = configuracionAlerta();
            using (var b = new EF.SistemaVentasContext())
            {
                // Loads every lot that has a date. The join and date filter below run in memory.
                var lotes = b.Caducidades.Where(d => d.FechaCaducidad != null).ToList();
                // Example: a product has 7 alert days and a lot expires 5 days from today. The lot
                // is listed because its date is no later than today plus 7. With 0 days, only lots
                // expiring today or earlier appear. Lots of products missing from the alert list
                // are dropped.
                return (from l in lotes
                        join a in alertas on l.IdProducto equals a.IdProducto
                        where l.FechaCaducidad <= DateTime.Today.AddDays(a.Dias)
                        orderby l.FechaCaducidad
                        select new Caducidade()
                        {
                            Id = l.Id,
                            Lote = l.Lote,
                            FechaCaducidad = l.FechaCaducidad,
                            Existencia = l.Existencia,
                            IdProducto = l.IdProducto,
                            Nombre = a.Nombre,
                            Dias = a.Dias
                        }).ToList();
            }
        }

        public void actConfiguracionAlerta(Caducidade caducidad)
        {
            using (var b = new EF.SistemaVentasContext())
            {
                // The row found here is tracked by this context, so changing Dias and calling
                // SaveChanges is enough to update it.
                var alerta = b.AlertaCaducidads.Where(d => d.IdProducto == caducidad.IdProducto).FirstOrDefault();
                if (alerta == null)
                {
                    alerta = new AlertaCaducidad();

                    alerta.IdProducto = caducidad.IdProducto;
                    alerta.Dias = caducidad.Dias;
                    // The new row is inserted through a separate context, so this context makes no
                    // changes.
                    creaAlertaCaducidad(alerta);
                }
                else
                {
                    alerta.Dias = caducidad.Dias;
                    b.SaveChanges();
                }
            }
        }

        public void creaAlertaCaducidad(AlertaCaducidad alerta)
        {
            using (var b = new EF.SistemaVentasContext())
            {
                b.AlertaCaducidads.Add(alerta);
                b.SaveChanges();
            }
        }
    }
}
