/*
 * Backs a sales-ticket report screen. It loads sales for a date range and narrows them by payment
 * type and, optionally, by user. The constructor sets defaults and the user list. CargarDatos
 * rebuilds Ventas from VentasApplication each time it is called, using whatever the bound
 * FechaDesde, FechaHasta, Efectivo, Tarjeta, Transferencia and Usuario hold at that moment.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO.Ports;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.View.Modal;

namespace SistemaVentasWPF.ViewModel.ReportesControles
{
    public class vmTickets : ObservableBase
    {
        private List<Venta> _ventas;
        private List<Usuario> _usuarios;
        private VentasApplication ventasApplication = new VentasApplication();
        private UsuarioApplication usuarioApplication = new UsuarioApplication();
        private DateTime _fechaDesde;
        private DateTime _fechaHasta;
        private bool _efectivo;
        private bool _tarjeta;
        private bool _transferencia;
        private string _usuario;
        /// <summary>
        /// Same defaults as the register report: today at midnight to tomorrow at midnight, all
        /// users, none selected.
        /// </summary>
        public vmTickets()
        {
            FechaDesde = DateTime.Today;
            FechaHasta = DateTime.Today.AddDays(1);
            Usuarios = usuarioApplication.mostrarUsuarios();
            Usuario = "";
        }
        public List<Venta> Ventas
        {
            get 
            { 
                return _ventas; 
            }
            set 
            { 
                _ventas = value;
                OnPropertyChanged("Ventas");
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
        public bool Efectivo
        {
            get
            {
                return _efectivo;
            }
            set
            {
                _efectivo = value;
                OnPropertyChanged("Efectivo");
            }
        }
        public bool Tarjeta
        {
            get
            {
                return _tarjeta;
            }
            set
            {
                _tarjeta = value;
                OnPropertyChanged("Tarjeta");
            }
        }
        public bool Transferencia
        {
            get
            {
                return _transferencia;
            }
            set
            {
                _transferencia = value;
                OnPropertyChanged("Transferencia");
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

        /// <summary>
        /// Each ticked payment flag turns into a threshold of 0, so only sales with an amount above
        /// zero in that method pass. An unticked flag gives -1, so a zero amount still passes. For
        /// example, with only Tarjeta ticked, a sale with Efectivo 0, Tarjeta 120 and Transferencia
        /// 0 passes, while one with Tarjeta 0 is dropped. Ticking several flags requires every one
        /// of those amounts to be positive.
        /// </summary>
        public void CargarDatos()
        {
            Usuario = Usuario == null ? "" : Usuario;
            int efectivo = Efectivo == true ? 0 : -1;
            int tarjeta = Tarjeta == true ? 0 : -1;
            int transferencia = Transferencia == true ? 0 : -1;
            // With a user chosen, sales must have IdUsuario equal to Usuario. Otherwise the
            // comparison is IdUsuario != "". Both branches order by Fecha, newest first.
            if (Usuario.Length > 0)
            {
                
               Ventas = ventasApplication.consultarVentasPorFechas(FechaDesde, FechaHasta).Where(d => d.Efectivo > efectivo && d.Tarjeta > tarjeta && d.Transferencia > transferencia && d.IdUsuario == Usuario).OrderByDescending(d=>d.Fecha).ToList();
            }
            else
            {

                Ventas = ventasApplication.consultarVentasPorFechas(FechaDesde, FechaHasta).Where(d => d.Efectivo > efectivo && d.Tarjeta > tarjeta && d.Transferencia > transferencia && d.IdUsuario != Usuario).OrderByDescending(d => d.Fecha).ToList();
            }
        }
    }
}
