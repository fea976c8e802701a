/*
 * Drives a service-payment form. The constructor wires SivetelApplication to a repository and a
 * remote client, and ConsultarServivios fills the service list. Each edit to Servicio, Monto or
 * Referencia reruns the validator, which sets the inherited formularioOk flag and the mensajeError
 * text. RealizarPago sends the selected service code, the reference and the amount, then exposes
 * the reply's data and message. The service list must be loaded before a service can be picked.
 */
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using FluentValidation;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;

namespace SistemaVentasWPF.ViewModel
{
    /// <summary>
    /// Validation runs after every edit to Servicio, Monto or Referencia. The first failing rule
    /// becomes the displayed error.
    /// </summary>
    public class vmPagosServiciosSivetelValidaciones : AbstractValidator<vmPagosServiciosSivetel>
    {
        public vmPagosServiciosSivetelValidaciones()
        {
            RuleFor(d => d.Servicio)
            .NotEmpty().WithMessage("Debes seleccionar un servicio");

            RuleFor(d => d.Referencia)
            .NotEmpty().WithMessage("Indica un una referencia");

            RuleFor(d => d.Monto)
            .GreaterThan(0).WithMessage("Indica un monto mayor a 0");
        }
    }
    public class vmPagosServiciosSivetel:ObservableBase
    {
        private SivetelApplication SivetelApplication;
        private readonly string URL_SIVETEL = "https://app.sivetel.com/ApiWS/";
        private List<Data> _servicios;
        private Data _servicio;
        private double _monto;
        private Data _respuestaPago;
        private string _referencia;
        private string _respuesta;

        public vmPagosServiciosSivetel()
        {
            var repoSivetel = new RepoSivetel();
            var sivetelServices = new SivetelServices(URL_SIVETEL);
            SivetelApplication = new(repoSivetel, sivetelServices);
        }

        public List<Data> Servicios
        {
            get { return _servicios; }
            set { _servicios = value;OnPropertyChanged(nameof(Servicios)); }
        }

        public double Monto
        {
            get { return _monto; }
            set { _monto = value; OnPropertyChanged(nameof(Monto));Validaciones(); }
        }

        public string Referencia
        {
            get { return _referencia; }
            set { _referencia = value; OnPropertyChanged(nameof(Referencia)); Validaciones(); }
        }

        public string Respuesta
        {
            get { return _respuesta; }
            set { _respuesta = value; OnPropertyChanged(nameof(Respuesta));}
        }

        public Data RespuestaPago
        {
            get { return _respuestaPago; }
            set { _respuestaPago = value; }
        }

        public Data Servicio
        {
            get { return _servicio; }
            set { _servicio = value; OnPropertyChanged(nameof(Servicio)); Validaciones(); }
        }

        /// <summary>
        /// Blocks the calling thread until the service list arrives, while the request runs on the
        /// thread pool. Servicios is assigned from that worker thread.
        /// </summary>
        public void ConsultarServivios()
        {
            Task.Run(async () =>
            {
               var response=await SivetelApplication.ConsultarServicios();
               Servicios = response.data;
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Servicio must not be null here, because its codigo is read. The validator's NotEmpty
        /// rule keeps formularioOk false until a service is chosen. Clearing formularioOk first
        /// leaves the form marked not ready until the next edit revalidates it.
        /// </summary>
        public async Task RealizarPago()
        {
            Respuesta = "Procesando...";
            formularioOk = false;
            // The third argument stays empty for payments. Monto is turned into text with the
            // current culture, so 50.5 may be sent as 50,5.
            var response= await SivetelApplication.RealizarRecargaPago(Servicio.codigo,Referencia,"",Monto.ToString());
            RespuestaPago = response.data;
            Respuesta = response.message;
        }

        /// <summary>
        /// Builds a fresh validator on every call. Only the first error is shown, in rule order
        /// Servicio, Referencia, Monto, and it is uppercased. For example, with no service and
        /// Monto 0 the message is DEBES SELECCIONAR UN SERVICIO.
        /// </summary>
        void Validaciones()
        {
            ValidationResult results = new vmPagosServiciosSivetelValidaciones().Validate(this);
            if (!results.IsValid)
            {
                formularioOk = false;
                foreach (var error in results.Errors)
                {
                    mensajeError = error.ErrorMessage.ToUpperInvariant();
                    return;
                }
            }
            else
            {
                this.formularioOk = true;
                mensajeError = "";
            }

        }
    }
}
