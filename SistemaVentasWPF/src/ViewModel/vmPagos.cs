/*
 * Backs a payments list screen. The constructor sets a one-day date window, loads the user list
 * and checks both payment origins. CargarDatos then queries payments for the window, filters them
 * by origin and user, and publishes the result in Pagos, newest first. Every property setter
 * raises a change notification so bound controls refresh. Load errors are logged and rethrown to
 * the caller. AbrirImportes and AbrirFormulario only open modal windows and block until they
 * close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;

namespace SistemaVentasWPF.ViewModel
{
    public class vmPagos : ObservableBase
    {
        private UsuarioApplication usuarioApplication = new();
        private PagosApplication pagosApplication = new();
        private RegistroLogs RegistroLogs = new();
        private notificacion notificacion;

        private List<PagoConcepto> _pagos;
        private List<Usuario> _usuarios;
        private DateTime _fechaDesde;
        private DateTime _fechaHasta;
        private bool _externo, _caja;
        private string _usuario;

        /// <summary>
        /// FechaDesde starts at today's midnight and FechaHasta at the next midnight, so a first
        /// load covers the current day. An empty Usuario sends CargarDatos down its no-user branch.
        /// </summary>
        public vmPagos()
        {
            FechaDesde = DateTime.Today;
            FechaHasta = DateTime.Today.AddDays(1);
            Usuarios = usuarioApplication.mostrarUsuarios();
            Usuario = "";
            Caja = true;
            Externo = true;
        }


        public List<PagoConcepto> Pagos
        {
            get { return _pagos; }
            set { _pagos = value; OnPropertyChanged("Pagos"); }
        }

        public DateTime FechaDesde
        {
            get { return _fechaDesde; }
            set { _fechaDesde = value; OnPropertyChanged("FechaDesde"); }
        }

        public DateTime FechaHasta
        {
            get { return _fechaHasta; }
            set { _fechaHasta = value; OnPropertyChanged("FechaHasta"); }
        }

        public string Usuario
        {
            get { return _usuario; }
            set { _usuario = value; OnPropertyChanged("Usuario"); }
        }
        public List<Usuario> Usuarios
        {
            get { return _usuarios; }
            set { _usuarios = value; OnPropertyChanged("Usuarios"); }
        }

        public bool Externo
        {
            get { return _externo; }
            set { _externo = value; OnPropertyChanged("Externo"); }
        }
        public bool Caja
        {
            get { return _caja; }
            set { _caja = value; OnPropertyChanged("Caja"); }
        }

        /// <summary>
        /// Reads the filter properties at query time, so they must be set before the call. It
        /// replaces Pagos with a new list and does not edit the old one.
        /// </summary>
        public void CargarDatos()
        {
            try
            {
                // A user whose saved level is Vendedor sees only their own payments, whatever
                // Usuario held before.
                if (Properties.Settings.Default.NivelUsuario == "Vendedor")
                {
                    Usuario = Properties.Settings.Default.NombreUsuario;
                }

                // Null becomes an empty string so that the Length test below cannot throw.
                Usuario = Usuario == null ? "" : Usuario;

                if (Usuario.Length > 0)
                {
                    // With both origins checked, any Pagode other than 0 passes. Otherwise the
                    // allowed Pagode is 1 for Caja, 2 for Externo, and 0 when neither is checked.
                    // The user test applies in both cases.
                    Pagos = pagosApplication.consultarPorFechas(FechaDesde, FechaHasta).
                       Where(d => (Caja == true && Externo == true ? d.Pagode != 0 : d.Pagode == (Caja ? 1 : Externo == true ? 2 : 0))
                       && d.NomUsuario == Usuario).OrderByDescending(d => d.FechaPago).ToList();
                }
                else
                {
                    // With no user chosen, this keeps payments whose NomUsuario is not the empty
                    // string, including those whose NomUsuario is null.
                    Pagos = pagosApplication.consultarPorFechas(FechaDesde, FechaHasta).
                    Where(d => (Caja == true && Externo == true ? d.Pagode != 0 : d.Pagode == (Caja ? 1 : Externo == true ? 2 : 0))
                    && d.NomUsuario != Usuario).OrderByDescending(d => d.FechaPago).ToList();
                }

            }
            catch (Exception ex)
            {
                // The log line reads like "<now> PagosApplication.CargarDatos <message>". The
                // caller then gets a new Exception that carries only the message.
                RegistroLogs.guardarGeneralesLog(DateTime.Now + " " + typeof(PagosApplication).Name +
                           "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);

                throw new Exception(ex.Message);
            }
        }

        public void AbrirImportes()
        {
            var disenoModalMovCaja = new Importes();
            disenoModalMovCaja.ShowDialog();
        }

        public void AbrirFormulario()
        {
            var disenoFormPago = new FormularioPago();
            disenoFormPago.ShowDialog();
        }

    }
}
