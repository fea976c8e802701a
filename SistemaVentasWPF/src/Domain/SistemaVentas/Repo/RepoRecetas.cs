/*
 * Manages recipes and their detail lines, and can also queue each detail or recipe change in
 * SyncDetalleRecetas or SyncRecetas. Each method uses its own short-lived context, so updates
 * attach a detached object and mark it modified. Detail reads come from the ConsDetalleReceta
 * procedure, and writes go through the entity sets. When sincronizar is true, a sync row holding
 * the affected id is stored next to the change, with Actualizar false after adds and edits and
 * true after deletions.
 */
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoRecetas
    {
        public List<Receta> getRecetas()
        {
            List<Receta> recetas = new List<Receta>();
            using (var db = new SistemaVentasContext())
            {
                recetas = db.Recetas.ToList();
            }
            return recetas;
        }

        public Receta nuevaReceta(Receta nReceta)
        {
            Receta receta = new Receta();
            using (var db = new SistemaVentasContext())
            {
                db.Recetas.Add(nReceta);
                db.SaveChanges();
                // The saved recipe is read back by product code, so the result is the first recipe
                // with that IdProducto. That is the new recipe only when no other recipe shares
                // the product.
                receta = db.Recetas.Where(d => d.IdProducto == nReceta.IdProducto).FirstOrDefault();
            }
            return receta;
        }

        public Receta actualizarReceta(Receta actReceta)
        {
            Receta receta = new Receta();
            using (var db = new SistemaVentasContext())
            {
                
                // Setting the state to Modified attaches the detached recipe and flags every
                // property, so all its columns are overwritten with the passed values.
                db.Entry(actReceta).State = EntityState.Modified;
                db.SaveChanges();
                receta = db.Recetas.Where(d => d.IdProducto == actReceta.IdProducto).FirstOrDefault();
            }
            return receta;
        }
        public Receta GetRecetaporId(int id)
        {
            Receta receta = new Receta();
            using (var db = new SistemaVentasContext())
            {
                // Find looks up by primary key and returns null when no recipe has that id.
                receta = db.Recetas.Find(id);
            }
            return receta;
        }
        public Receta GetRecetaporIdProducto(string idProducto) {
            Receta receta = new Receta();
            using (var db = new SistemaVentasContext())
            {
                receta = db.Recetas.Where(d => d.IdProducto == idProducto).FirstOrDefault();
            }
            return receta;
        }
        public List<ConsDetalleReceta> detalleReceta(int idReceta)
        {
            List<ConsDetalleReceta> detalles = new List<ConsDetalleReceta>();
            using (var db = new SistemaVentasContext())
            {
                string consulta = "exec ConsDetalleReceta " + idReceta.ToString();
                // The procedure call is materialized at once because EF Core cannot compose an
                // EXEC statement any further.
                var recetasConsultadas = db.ConsDetalleRecetas.FromSqlRaw(consulta).ToList();
                detalles = recetasConsultadas;
            }
            return detalles;
        }
        public bool agregarDetalle(DetalleReceta nDetalleReceta, bool sincronizar)
        {
            using(var db  = new SistemaVentasContext())
            {
                db.DetalleRecetas.Add(nDetalleReceta);
                // The detail is saved before the sync row is built, so any key value the database
                // generates for IdDetalleReceta is already on nDetalleReceta when it is copied.
                db.SaveChanges();

                if (sincronizar)
                {
                    db.SyncDetalleRecetas.Add(new SyncDetalleReceta()
                    {
                        IdDetalleReceta = nDetalleReceta.IdDetalleReceta,
                        Actualizar = false
                    });
                    db.SaveChanges();
                }
            }
            // The result is true whenever no exception escapes, so failures surface as exceptions
            // and never as false.
            return true;
        }

        public DetalleReceta consDetalle_Producto_Receta(int receta, string producto)
        {
            DetalleReceta detalle = new DetalleReceta();
            using(var db = new SistemaVentasContext())
            {
                detalle = db.DetalleRecetas.Where(d => d.IdReceta == receta && d.SubProducto == producto).FirstOrDefault();
            }
            return detalle;
        }

        public DetalleReceta actDetalle(DetalleReceta actDetalle, bool sincronizar)
        {
            using (var db = new SistemaVentasContext())
            {
                db.Entry(actDetalle).State = EntityState.Modified;
                db.SaveChanges();

                if (sincronizar)
                {
                    db.SyncDetalleRecetas.Add(new SyncDetalleReceta()
                    {
                        IdDetalleReceta = actDetalle.IdDetalleReceta,
                        Actualizar = false
                    });
                    db.SaveChanges();
                }
            }

            return actDetalle;
        }

        public void eliminarDetalle(int idDetalle, bool sincronizar)
        {
            using (var db = new SistemaVentasContext())
            {
                DetalleReceta det = db.DetalleRecetas.Find(idDetalle);
                db.DetalleRecetas.Remove(det);
                
                if (sincronizar)
                {
                    db.SyncDetalleRecetas.Add(new SyncDetalleReceta()
                    {
                        IdDetalleReceta = idDetalle,
                        Actualizar = true
                    });
                    // With sincronizar set, this call commits the removal and the sync row
                    // together, and the next SaveChanges finds nothing left to save. Otherwise
                    // that later call alone deletes the row.
                    db.SaveChanges();
                }
                db.SaveChanges();
            }
        }

        public void eliminarReceta(int idReceta, bool sincronizar)
        {
            using (var db = new SistemaVentasContext())
            {
                Receta res = db.Recetas.Find(idReceta);
                db.Recetas.Remove(res);

                if (sincronizar)
                {
                    // Deleting a recipe queues a SyncRecetas row rather than detail sync rows, and
                    // it uses the same save order as eliminarDetalle.
                    db.SyncRecetas.Add(new SyncReceta()
                    {
                        IdReceta = idReceta,
                        Actualizar = true
                    });
                    db.SaveChanges();
                }
                db.SaveChanges();
            }
        }
    }
}
