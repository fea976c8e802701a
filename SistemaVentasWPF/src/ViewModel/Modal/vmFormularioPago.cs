using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SistemaVentasWPF.ViewModel.Modal
{
    /// <summary>
    /// Where a payment is taken from: the cash drawer (Pagode 1) or outside it (Pagode 2).
    /// </summary>
    public class OrigenPago
    {
        public int Pagode { get; set; }
        public string Descripcion { get; set; }
    }

    /// <summary>
    /// The payment form: amount, concept and where the money comes from, checked by
    /// vmFormularioPagoValidaciones before the payment is saved through PagosApplication.
    /// </summary>
    public class vmFormularioPago : ObservableBase
    {
        private PagosApplication pagosApplication = new PagosApplication();
        private double _monto;
        private double _cantidad;
        private ConceptoGasto _conceptoGasto;
        private List<ConceptoGasto> _conceptosGastoList = new List<ConceptoGasto>();
        private List<OrigenPago> _cajasAdministrador = new List<OrigenPago>
        {
            new OrigenPago { Pagode = 1, Descripcion = "Caja" },
            new OrigenPago { Pagode = 2, Descripcion = "Externo" }
        };
        private OrigenPago _caja;
        private string _usuario = Properties.Settings.Default.NombreUsuario;
        private bool _esEditable;
        // Kept as a flag, so the form can be built where no WPF runs.
        private bool _esVisible = true;

        public vmFormularioPago()
        {
            _caja = _cajasAdministrador[0];
        }

        public double Monto
        {
            get { return _monto; }
            set { _monto = value; OnPropertyChanged("Monto"); }
        }
        public double Cantidad
        {
            get { return _cantidad; }
            set { _cantidad = value; OnPropertyChanged("Cantidad"); }
        }
        public ConceptoGasto ConceptoGasto
        {
            get { return _conceptoGasto; }
            set { _conceptoGasto = value; OnPropertyChanged("ConceptoGasto"); }
        }
        public List<ConceptoGasto> ConceptosGastoList
        {
            get { return _conceptosGastoList; }
            set { _conceptosGastoList = value; OnPropertyChanged("ConceptosGastoList"); }
        }
        public List<OrigenPago> cajasAdministrador
        {
            get { return _cajasAdministrador; }
            set { _cajasAdministrador = value; OnPropertyChanged("cajasAdministrador"); }
        }
        public OrigenPago caja
        {
            get { return _caja; }
            set { _caja = value; OnPropertyChanged("caja"); OnPropertyChanged("CajasPago"); }
        }
        /// <summary>
        /// The chosen origin, as the validator names it.
        /// </summary>
        public object CajasPago
        {
            get { return _caja; }
        }
        public string Usuario
        {
            get { return _usuario; }
            set { _usuario = value; OnPropertyChanged("Usuario"); }
        }
        public bool EsEditable
        {
            get { return _esEditable; }
            set { _esEditable = value; OnPropertyChanged("EsEditable"); }
        }
        public Visibility EsVisible
        {
            get { return _esVisible ? Visibility.Visible : Visibility.Hidden; }
            set { _esVisible = value == Visibility.Visible; OnPropertyChanged("EsVisible"); }
        }

        public void ConsularDatos()
        {
            ConceptosGastoList = pagosApplication.ConceptoGastos();
        }

        public void NuevoConcepto(string concepto)
        {
            pagosApplication.NuevoConcepto(concepto);
        }

        /// <summary>
        /// Sets formularioOk, and mensajeError with the first rule that fails.
        /// </summary>
        public bool validar()
        {
            var resultado = new vmFormularioPagoValidaciones().Validate(this);
            formularioOk = resultado.IsValid;
            mensajeError = resultado.IsValid ? "" : resultado.Errors[0].ErrorMessage;
            return formularioOk;
        }

        /// <summary>
        /// Saves the payment when the form passes; an importe payment (concept "Importes") also
        /// settles the importe idImporte.
        /// </summary>
        public void RegistrarPago(long idImporte, long idTicket)
        {
            if (!validar())
            {
                new notificacion("Pago", mensajeError, "error").Show();
                return;
            }
            pagosApplication.RegistrarPago(new Pago
            {
                NomUsuario = Properties.Settings.Default.NombreUsuario,
                Proveedor = ConceptoGasto.NombreConcepto,
                FechaPago = DateTime.Now,
                CantidadArticulos = (decimal)Cantidad,
                TotalPago = Monto,
                Pagode = caja.Pagode,
                fkIdConcepto = ConceptoGasto.IdConcepto,
                idTicket = idTicket
            }, idImporte);
        }
    }
}
