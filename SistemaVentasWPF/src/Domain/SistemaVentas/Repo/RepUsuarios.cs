/*
 * Reads and writes user records through a SistemaVentasContext. Each method opens its own context
 * and disposes it before returning, so no state is shared between calls. Queries return the first
 * matching row, or null when none matches. Insert and update save their changes, read the row
 * back, and rethrow some database exceptions as plain Exception with a Spanish message.
 */
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepUsuarios
    {
        /// <summary>
        /// Matches only when both Usuario1 and Contrasena equal the arguments; returns null
        /// otherwise.
        /// </summary>
        public Usuario Login(string usuario, string password)
        {

            var user = new Usuario();
            using (var db = new SistemaVentasContext())
            {
                user = db.Usuarios.Where(d => d.Usuario1 == usuario && d.Contrasena == password).FirstOrDefault();
            }
            return user;
        }

        public List<Usuario> getUsuarios()
        {
            var usuarios = new List<Usuario>();
            using (var db = new SistemaVentasContext())
            {
                usuarios = db.Usuarios.ToList();
            }
            return usuarios;
        }

        public Usuario findById(int id)
        {
            var user = new Usuario();
            using (var db = new SistemaVentasContext())
            {
                user = db.Usuarios.Where(d => d.IdUsuario == id).FirstOrDefault();
            }
            return user;
        }

        /// <summary>
        /// Yields just the first user whose Activo equals estatus, not every such user.
        /// </summary>
        public Usuario findByEstatus(string estatus)
        {
            var user = new Usuario();
            using (var db = new SistemaVentasContext())
            {

                user = db.Usuarios.Where(d => d.Activo == estatus).FirstOrDefault();
            }
            return user;
        }

        public Usuario nuevoUsuario(Usuario nusuario)
        {
            var user = new Usuario();
            
            try
            {
                using (var db = new SistemaVentasContext())
                {
                    db.Usuarios.Add(nusuario);
                    db.SaveChanges();
                    // Returns the row with the highest IdUsuario after the save, read back from
                    // the database rather than the nusuario argument.
                    user = db.Usuarios.OrderByDescending(d => d.IdUsuario).FirstOrDefault();
                }
            }
            catch (System.Data.Entity.Core.EntitySqlException ex)
            {
                throw new System.Exception("error de sql " + ex);

            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                throw new System.Exception("Usuario ya se encuentra registrado " + ex);
            }

            return user;
        }

        public Usuario actualizarUsuario(Usuario usuario)
        {
            var user = new Usuario();
            try
            {
                using (var db = new SistemaVentasContext())
                {
                    // Find returns null for an unknown id, so the next line would then throw a
                    // NullReferenceException, which neither catch handles.
                    Usuario actualizarUser = db.Usuarios.Find(usuario.IdUsuario);
                    // A null or empty Contrasena keeps the stored password, so callers may omit
                    // it; the other four fields are always overwritten, even with null.
                    actualizarUser.Contrasena = string.IsNullOrEmpty(usuario.Contrasena) ? actualizarUser.Contrasena : usuario.Contrasena;
                    actualizarUser.NomUsuario = usuario.NomUsuario;
                    actualizarUser.Usuario1 = usuario.Usuario1;
                    actualizarUser.Activo = usuario.Activo;
                    actualizarUser.Perfil = usuario.Perfil;
                    db.SaveChanges();
                    user = db.Usuarios.Find(usuario.IdUsuario);

                }
            }
            catch (System.Data.Entity.Core.EntitySqlException ex)
            {
                throw new System.Exception("error de sql " + ex);

            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                throw new System.Exception(ex.Message);
            }

            return user;
        }
    }
}
