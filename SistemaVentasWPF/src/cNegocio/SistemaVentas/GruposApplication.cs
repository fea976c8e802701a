/*
 * Manages product groups and their membership. Most calls pass straight to RepoGrupos, while
 * consGrupo reads the context directly. Only nuevoGrupo validates its input before delegating.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class GruposApplication
    {
        RepoGrupos repoGrupos = new RepoGrupos();
        public List<Grupo> consGrupos()
        {
            return repoGrupos.consGrupos();
        }
        public Grupo consGrupo(int id)
        {
            // The initial instance is replaced by the query result, so a missing id yields null
            // rather than an empty Grupo.
            Grupo grupo = new Grupo();
            using (SistemaVentasContext _context = new SistemaVentasContext())
            {
                grupo = _context.Grupos.Where(d => d.IdGrupo == id).FirstOrDefault();
            }
                return grupo;
        }
        public List<ConsProductosFiltro> consProductosDeGrupo(int idGrupo)
        {
            return repoGrupos.consProductosDeGrupo(idGrupo);
        }
        public Grupo nuevoGrupo(string nombre)
        {
            // Only null and empty names are rejected; a name of spaces still reaches the
            // repository.
            if (string.IsNullOrEmpty(nombre))
                throw new Exception("Indica un nombre correcto");
            return repoGrupos.nuevoGrupo(nombre);
        }
        public Grupo actualizarGrupo(Grupo actGrupo)
        {
            return repoGrupos.actualizarGrupo(actGrupo);
        }
        public void agregarProducto(int idGrupo, string idProducto)
        {
            repoGrupos.agregarProducto(idGrupo, idProducto);
        }
        public void eliminarGrupo(int idGrupo)
        {
            repoGrupos.eliminarGrupo(idGrupo);
        }
        public void eliminarProducto(int idGrupo,string idProducto)
        {
            repoGrupos.eliminarProducto(idGrupo, idProducto);
        }
    }
}
