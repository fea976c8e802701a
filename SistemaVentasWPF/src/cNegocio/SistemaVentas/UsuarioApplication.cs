/*
 * Handles user login, creation and updates through RepUsuarios, passing each password through
 * Auxiliares.Encriptar before it reaches the repository, so stored and submitted passwords are
 * compared in the same encoded form.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.ViewModel;
using System.Collections.Generic;

using System.Security.Cryptography;



namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class UsuarioApplication
    {
        RepUsuarios repUsuarios = new RepUsuarios();
        Auxiliares auxiliares = new Auxiliares();

        /// <summary>
        /// Login matches only if the encoded password equals the stored one, so creation, update
        /// and login must all keep using the same Encriptar.
        /// </summary>
        public Usuario IniciarSesion(string usuario, string password)
        {
            password = auxiliares.Encriptar(password);
            return repUsuarios.Login(usuario, password);
        }

        public List<Usuario> mostrarUsuarios()
        {
            return repUsuarios.getUsuarios();
        }

        public Usuario nuevoUsuario(vmUsuario usuario)
        {

            // The encoded password is written back onto the incoming view model, so the caller's
            // object no longer holds the plain text. New users start active with Activo set to SI.
            usuario.Contrasena = auxiliares.Encriptar(usuario.Contrasena);
            var newUser = new Usuario();
            newUser.NomUsuario = usuario.NomUsuario;
            newUser.Usuario1 = usuario.Usuario1;
            newUser.Contrasena = usuario.Contrasena;
            newUser.Perfil = usuario.Perfil;
            newUser.Activo = "SI";
            return repUsuarios.nuevoUsuario(newUser);
        }

        public Usuario getUsuario(int idUsuario)
        {
         
            return repUsuarios.findById(idUsuario);
        }

        public Usuario actualizarUsuario(vmUsuario usuario)
        {
            var newUser = new Usuario();
            newUser.NomUsuario = usuario.NomUsuario;
            newUser.Usuario1 = usuario.Usuario1;
            // The literal placeholder contrasena means the password was left unchanged, and null
            // is sent instead of an encoded value. Contrasena must not be null here, and IdUsuario
            // must parse as an integer or int.Parse throws.
            if (!usuario.Contrasena.Equals("contrasena"))
            {
                newUser.Contrasena = auxiliares.Encriptar(usuario.Contrasena);
            }
            else
            {
                newUser.Contrasena = null;
            }
            
            newUser.Perfil = usuario.Perfil;
            newUser.Activo = usuario.Activo;
            newUser.IdUsuario = int.Parse(usuario.IdUsuario);
            return repUsuarios.actualizarUsuario(newUser);
        }

      
    }
}
