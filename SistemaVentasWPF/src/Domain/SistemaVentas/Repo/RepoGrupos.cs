/*
 * Reads and edits product groups and the links between groups and products through Entity
 * Framework Core. Every method opens its own SistemaVentasContext and disposes it before
 * returning, so the entities it returns are no longer tracked and updates depend on the caller
 * passing a complete object. Group membership lives in ProductoGrupos rows keyed by group id and
 * product code, and consProductosDeGrupo joins those codes with the output of the
 * ConsProductosFiltro procedure in memory.
 */
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoGrupos
    {
        public List<Grupo> consGrupos()
        {
            List<Grupo> grupos = new List<Grupo>();
            using (var db = new SistemaVentasContext())
            {
                grupos = db.Grupos.ToList();
            }
            return grupos;
        }
        public List<ConsProductosFiltro> consProductosDeGrupo(int idgrupo)
        {
            List<ConsProductosFiltro> productos = new List<ConsProductosFiltro>();
            using (var db = new SistemaVentasContext())
            {

                List<string> codigos = db.ProductoGrupos.Where(x => x.IdGrupo == idgrupo).Select(x => x.IdProducto).ToList();
                // The procedure result is materialized with ToList before filtering because EF
                // Core cannot compose a LINQ Where over an EXEC call, so the whole product list is
                // read and then cut down in memory. For example, with codes A1 and B2 and fifty
                // procedure rows, only the rows whose IdProducto is A1 or B2 are kept.
                productos = db.ConsProductosFiltros.FromSqlRaw($"EXEC ConsProductosFiltro")
                                                   .ToList().Where(p => codigos.Contains(p.IdProducto)).ToList();
               
            }
            return productos;
        }
        public Grupo nuevoGrupo(string nombre)
        {
            Grupo grupo = new Grupo();
            using (var db = new SistemaVentasContext())
            {
                grupo.Grupo1 = nombre;
                // The name check lowercases both sides, so 'Bebidas' and 'BEBIDAS' count as the
                // same group. On a match nothing is saved and the caller gets the exception.
                if(db.Grupos.Where(d=>d.Grupo1.ToLower() == nombre.ToLower()).Count() >0)
                {
                    throw new Exception("Ya existen un grupo con ese nombre");
                }
                else
                {
                    db.Grupos.Add(grupo);
                    db.SaveChanges();
                }
               
            }
            return grupo;
        }
        public Grupo actualizarGrupo(Grupo actGrupo)
        {
            using (var db = new SistemaVentasContext())
            {
                // Update marks every property of the passed group as modified, so all its columns
                // are written back, not just the changed ones.
                db.Grupos.Update(actGrupo);
                db.SaveChanges();
            }
            return actGrupo;
        }
        public void agregarProducto(int idGrupo, string idProducto)
        {
            using(var db = new SistemaVentasContext())
            {
                ProductoGrupo productoGrupo = new ProductoGrupo();
                productoGrupo.IdProducto = idProducto;
                productoGrupo.IdGrupo = idGrupo;
                db.ProductoGrupos.Add(productoGrupo);
                db.SaveChanges();
            }
        }
        public void eliminarGrupo(int idGrupo)
        {
            using(var db = new SistemaVentasContext())
            {
                Grupo grupo = db.Grupos.Where(d => d.IdGrupo == idGrupo).FirstOrDefault();
                db.Grupos.Remove(grupo);
                db.SaveChanges();
            }
        }
        public void eliminarProducto(int idGrupo, string idProducto)
        {
            using(var db = new SistemaVentasContext())
            {
                ProductoGrupo productoGrupo = db.ProductoGrupos.Where(d => d.IdGrupo == idGrupo && d.IdProducto == idProducto).FirstOrDefault();
                db.ProductoGrupos.Remove(productoGrupo);
                db.SaveChanges();
            }
        }
    }
}
