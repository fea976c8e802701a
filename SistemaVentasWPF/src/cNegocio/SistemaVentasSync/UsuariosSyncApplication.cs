/*
 * Reads and changes users in the sync database, where NegocioUsuarios link rows tie users to
 * businesses. Each method opens its own context and disposes of it before returning. The two
 * writing methods wrap their steps in one transaction, so a user and its link row are saved or
 * discarded together. A write failure is rolled back and rethrown as a plain Exception carrying
 * only the original message.
 */
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SistemaVentasWPF.cNegocio.SistemaVentasSync
{
   public class UsuariosSyncApplication
    {
        /// <summary>
        /// Runs two queries: first the ids of users linked to idNegocio, then the users whose id is
        /// in that array, which EF turns into an IN list. A business with no links gives an empty
        /// list.
        /// </summary>
        public List<Usuario> Usuarios(int idNegocio)
        {
            using (melranexc_sistemaventasSyncContext db = new melranexc_sistemaventasSyncContext())
            {
                int[] UsuariosDeNegocio = db.NegocioUsuarios.Where(d => d.IdNegocio == idNegocio).Select(d => d.IdUsuarioSync).ToArray();
                List<Usuario> consulta = db.Usuarios.Where(d => UsuariosDeNegocio.Contains(d.IdUsuarioSync)).ToList();

                return consulta;
            }
        }

        /// <summary>
        /// Matches the Correo column against the argument, and returns null when no user has that
        /// value.
        /// </summary>
        public Usuario BuscarUsuarioPOS(string nombreNegocio)
        {
            using (melranexc_sistemaventasSyncContext db = new melranexc_sistemaventasSyncContext())
            {
                Usuario consulta = db.Usuarios.Where(d => d.Correo == nombreNegocio).FirstOrDefault();

                return consulta;
            }
        }
        /// <summary>
        /// Deletes the user first and then one link row for it. If a user has several link rows,
        /// only the first one found is removed. A missing user makes Remove throw, so the
        /// transaction is rolled back before anything is deleted.
        /// </summary>
        public void EliminarUsuario(int idUsuario)
        {
            using (melranexc_sistemaventasSyncContext db = new melranexc_sistemaventasSyncContext())
            {
                try
                {
                    var transaction = db.Database.BeginTransaction();
                    var consulta = db.Usuarios.Where(d => d.IdUsuarioSync == idUsuario).FirstOrDefault();
                    db.Usuarios.Remove(consulta);
                    db.SaveChanges();

                    var NegUsuarios = db.NegocioUsuarios.Where(d => d.IdUsuarioSync == idUsuario).FirstOrDefault();
                    db.NegocioUsuarios.Remove(NegUsuarios);
                    db.SaveChanges();
                    db.Database.CommitTransaction();
                }
                catch (Exception ex)
                {
                    db.Database.RollbackTransaction();
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds the user, then reads it back by Correo to get its generated id and links it to
        /// idNegocioOnline. If another user already has the same Correo, FirstOrDefault can return
        /// that user instead, and the link goes to it.
        /// </summary>
        public void NuevoUsuario(Usuario usuario, int idNegocioOnline)
        {

            using (melranexc_sistemaventasSyncContext db = new melranexc_sistemaventasSyncContext())
            {
                try
                {
                    var transaction = db.Database.BeginTransaction();
                    db.Usuarios.Add(usuario);
                    db.SaveChanges();

                    var consulta = db.Usuarios.Where(d => d.Correo == usuario.Correo).FirstOrDefault();

                    NegocioUsuario negocioUsuario = new NegocioUsuario();
                    negocioUsuario.IdNegocio = idNegocioOnline;
                    negocioUsuario.IdUsuarioSync = consulta.IdUsuarioSync;
                    db.NegocioUsuarios.Add(negocioUsuario);
                    db.SaveChanges();
                    db.Database.CommitTransaction();
                }
                catch (Exception ex)
                {
                    db.Database.RollbackTransaction();
                    throw new Exception(ex.Message);
                }
            }
        }
    }
}
