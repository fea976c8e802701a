/*
 * Backs a cash-register report screen by listing register sessions in a date range, optionally for
 * one user, and printing the closing slip of a chosen session. The constructor sets the default
 * range and user list, then CargarDatos fills Cajas from CajasApplication. ImprimirCorte looks the
 * session up in that loaded Cajas list, so CargarDatos must run first. ImprimirCorte combines the
 * session with per-session sales totals from VentasApplication and the printer settings before
 * handing everything to ImpresionServicio.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;
using System;
using System.Linq;
using System.Collections.Generic;

namespace SistemaVentasWPF.ViewModel.ReportesControles
{
    public class vmCajas : ObservableBase
    {
        private CajasApplication cajasApplication = new CajasApplication();
        private UsuarioApplication usuarioApplication = new UsuarioApplication();
        private VentasApplication ventasApplication = new VentasApplication();
        private RegistroLogs registroLogs = new RegistroLogs();
        private List<Caja> cajas = new List<Caja>();
        private List<Usuario> _usuarios;
        private DateTime _fechaDesde;
        private DateTime _fechaHasta;
        private string _usuario;
        /// <summary>
        /// Defaults the range to today at midnight through tomorrow at midnight, loads the user
        /// list for the filter, and starts with no user chosen.
        /// </summary>
        public vmCajas()
        {
            FechaDesde = DateTime.Today;
            FechaHasta = DateTime.Today.AddDays(1);
            Usuarios = usuarioApplication.mostrarUsuarios();
            Usuario = "";
        }
        public List<Caja> Cajas
        {
            get
            {
                return cajas;
            }
            set
            {
                cajas = value;
                OnPropertyChanged("Cajas");
            }
        }
        public DateTime FechaDesde
        {
            get
            {
                return _fechaDesde;
            }
            set
            {
                _fechaDesde = value;
                OnPropertyChanged("FechaDesde");
            }
        }
        public DateTime FechaHasta
        {
            get
            {
                return _fechaHasta;
            }
            set
            {
                _fechaHasta = value;
                OnPropertyChanged("FechaHasta");
            }
        }
        public List<Usuario> Usuarios
        {
            get
            {
                return _usuarios;
            }
            set
            {
                _usuarios = value;
                OnPropertyChanged("Usuarios");
            }
        }
        public string Usuario
        {
            get
            {
                return _usuario;
            }
            set
            {
                _usuario = value;
                OnPropertyChanged("Usuario");
            }
        }
        /// <summary>
        /// Rebuilds Cajas from the service for the current range. A null Usuario becomes "" first
        /// so the Length check cannot throw. A non-empty Usuario keeps only sessions whose
        /// NombreUsuario matches it exactly. Both branches put the most recently opened session
        /// first.
        /// </summary>
        public void CargarDatos()
        {
            Usuario = Usuario == null ? "" : Usuario;
            if (Usuario.Length > 0)
            {
                
                Cajas = cajasApplication.todaslasCajas(FechaDesde, FechaHasta).Where(d => d.NombreUsuario == Usuario).OrderByDescending(d=>d.FechaApertura).ToList();
            }
            else
            {
                
                Cajas = cajasApplication.todaslasCajas(FechaDesde, FechaHasta).OrderByDescending(d=>d.FechaApertura).ToList();
            }
        }
        
        /// <summary>
        /// Passes straight through to the service and does not touch Cajas, so it works for any id,
        /// loaded or not.
        /// </summary>
        public List<MovimientosCaja> ConsultarMovimientos(long idCaja)
        {
            return cajasApplication.consultarMovimientos(idCaja);
        }
        private notificacion notificacion;
        /// <summary>
        /// Prints the closing slip using paper size and current user name from application
        /// settings. The total is cash + transfer + card, so 100 + 50 + 25 gives 175. Any exception
        /// is caught, logged with a timestamp and shown as the same "no sales" info message,
        /// whatever the cause. Examples include an id that is not in the loaded Cajas, where _caja
        /// is null, or a session with no FechaCierre, where .Value throws.
        /// </summary>
        public void ImprimirCorte(long idCaja)
        {
            try
            {
                ImpresionServicio impresion = new ImpresionServicio();
                String tamano = Settings.Default.TamanioImp;
                String usuario = Settings.Default.NombreUsuario;
                var _caja= Cajas.Where(d=>d.IdCaja==idCaja).FirstOrDefault();
                var ventas = ventasApplication.VentasPorVendedor(idCaja);
                double total = ventas.VentaEfectivo+ventas.Transferencia+ventas.Tarjeta;
                impresion.imprimirCorte(_caja.NombreUsuario, usuario, _caja.FechaApertura, _caja.FechaCierre.Value, DateTime.Now, _caja.Efectivo, ventas.Tarjeta, ventas.Transferencia, total, ventas.VentaEfectivo, tamano);
            }
            catch(Exception ex)
            {
                notificacion = new notificacion("", "No cuenta con ventas en este corte", "info");
                registroLogs.guardarGeneralesLog($"{DateTime.Now} - {ex.Message}");
                notificacion.Show();
            }
        }
    }
}
