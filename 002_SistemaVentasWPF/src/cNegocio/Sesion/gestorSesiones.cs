using Microsoft.EntityFrameworkCore.ChangeTracking;
using SistemaVentasWPF.Domain.SistemaVentas.Dto;
using SistemaVentasWPF.Domain.SistemaVentas.EF.DBContext;
using System.Data.Entity;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.cNegocio.Sesion
{
    public class GestorSesiones
    {
        private SistemaVentasEntities eFContext = new SistemaVentasEntities();

        UsuariosDto _usuario;
        SistemaVentasWPF.Domain.SistemaVentas.EF.Configuracion config;

        #region Sesiones
        /// <summary>
        /// Never returns null. The first read creates an empty UsuariosDto.
        /// </summary>
        public UsuariosDto Usuario {
            get {
                if (_usuario == null) {
                    _usuario = new UsuariosDto();
                }
                return _usuario;
            }
        }

        /// <summary>
        /// Read from the database once and cached for the life of this instance.
        /// </summary>
        public SistemaVentasWPF.Domain.SistemaVentas.EF.Configuracion Config {
            get {
                if (config == null) {
                    DatosConfiguracion datosConfiguracion = new DatosConfiguracion();
                    config = datosConfiguracion.getConfiguracion();
                }
                return config;
            }
        }

        /// <summary>
        /// Fills the object created by the Usuario getter, so that getter must have been read
        /// first. Returns the user type id found by IdTipoUsuario.
        /// </summary>
        public int iniciarSesion(Usuario usuario) {
            _usuario.IdUsuario = usuario.IdUsuario;
            _usuario.Login = usuario.Login;
            _usuario.Nombre = usuario.Nombre;
            _usuario.Correo = usuario.Correo;
            _usuario.FechaRegistro = usuario.FechaRegistro;
            _usuario.Identificacion = usuario.Identificacion;

            TipoUsuario tipoUsuario = eFContext.TipoUsuarios.Find(usuario.IdTipoUsuario);
            _usuario.TipoUsuario = tipoUsuario.Descripcion;
            return tipoUsuario.IdTipousuario;
        }

        #endregion
    }
}
