/*
 * Drives a mobile top-up form. ConsultarProductos loads the product catalogue and derives the
 * sorted, distinct company names. Choosing a Compania narrows Montos to that company's products.
 * Each edit to Compania, Monto, Numero or ConfirmarNumero reruns the validator, which sets the
 * inherited formularioOk flag and the mensajeError text. RealizarRecarga sends the chosen product
 * code with the phone number and shows the reply message. ConsultarProductos has to run before any
 * Compania is set, because MostrarMontos reads the catalogue it stores.
 */
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SistemaVentasWPF.cNegocio.Modelos;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;

namespace SistemaVentasWPF.ViewModel
{
    public class vmRecargasSivetelValidaciones : AbstractValidator<vmRecargasSivetel>
    {
        public vmRecargasSivetelValidaciones()
        {
            // Monto is an object here, so NotEmpty fails while no product is selected.
            RuleFor(d => d.Monto)
            .NotEmpty().WithMessage("Debes seleccionar una compañia y el monto");

            // FluentValidation's length rules let null values pass, so this separate NotNull rule
            // is what reports a missing number.
            RuleFor(d => d.Numero)
            .NotNull().WithMessage("Indica un número celular");

            RuleFor(d => d.Numero)
            .MinimumLength(10).WithMessage("Indica un número de celular válido");

            RuleFor(d => d.ConfirmarNumero)
            .NotNull().WithMessage("Confirma el número celular");

            RuleFor(d => d.ConfirmarNumero)
            .MinimumLength(10).WithMessage("Indica un número de celular válido");

            // Rule order decides which message is shown. With a product chosen, Numero 55123 fails
            // the length rule, and that error comes before the match rule's.
            RuleFor(d => d.Numero)
            .Equal(d => d.ConfirmarNumero).WithMessage("Los números no coinciden");

        }
    }
    public class vmRecargasSivetel : ObservableBase
    {
        private SivetelApplication SivetelApplication;
        private readonly string URL_SIVETEL = "https://app.sivetel.com/ApiWS/";
        private Productos_ServiciosSivetel _productos_ServiciosSivetel;
        private List<string> _companias;
        private List<Data> _montos;
        private Data _monto;
        private Data _respuestaRecarga;
        private string _compania;
        private string _descripcion;
        private string _numero;
        private string _confirmarNumero;
        private string _respuesta;

        public vmRecargasSivetel()
        {
            var repoSivetel = new RepoSivetel();
            var sivetelServices = new SivetelServices(URL_SIVETEL);
            SivetelApplication = new(repoSivetel,sivetelServices);
        }

      
        public Productos_ServiciosSivetel Productos_ServiciosSivetel
        {
            get { return _productos_ServiciosSivetel; }
            set { _productos_ServiciosSivetel = value; }
        }

        public List<string> Companias
        {
            get { return _companias; }
            set { _companias = value; }
        }

        public string Compania
        {
            get { return _compania; }
            // Selecting a company refreshes Montos before validating. The Monto chosen earlier is
            // left as it was.
            set { _compania = value;OnPropertyChanged("Compania");
                MostrarMontos();
                Validaciones();
            }
        }

        public List<Data> Montos
        {
            get { return _montos; }
            set { _montos = value;OnPropertyChanged("Montos"); }
        }


        public Data Monto
        {
            get { return _monto; }
            set { _monto = value; OnPropertyChanged("Monto");
                Validaciones();
            }

        }

        public string Numero
        {
            get { return _numero; }
            set { _numero = value; OnPropertyChanged("Numero");
                Validaciones();
            }
        }
        public string ConfirmarNumero
        {
            get { return _confirmarNumero; }
            set { _confirmarNumero = value; OnPropertyChanged("ConfirmarNumero");             
                Validaciones();
            }
        }

        public string Respuesta
        {
            get { return _respuesta; }
            set { _respuesta = value;OnPropertyChanged("Respuesta"); }
        }

        public Data RespuestaRecarga
        {
            get { return _respuestaRecarga; }
            set { _respuestaRecarga = value; }
        }


        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; OnPropertyChanged("Descripcion"); }
        }
        /// <summary>
        /// Blocks the caller until the catalogue arrives, while the request runs on the thread
        /// pool. For example, product names B, A, B become Companias A, B.
        /// </summary>
        public void ConsultarProductos()
        {
            Task.Run(async () =>
            {
                Productos_ServiciosSivetel = await SivetelApplication.ConsultarProductos();
                Companias = Productos_ServiciosSivetel.data.
                Select(x => x.nombre).Distinct().OrderBy(x => x).ToList();
            }).GetAwaiter().GetResult();
        }

        public async Task RealizarRecarga()
        {
            Respuesta = "Procesando...";  
            formularioOk = false;
           // A recharge sends the product code and the phone number. The reference and amount
           // arguments go as empty strings.
           var response=await SivetelApplication.RealizarRecargaPago(Monto.codigo,"",Numero,"");
            RespuestaRecarga = response.data;
            Respuesta = response.message;
        }

        public void MostrarMontos()
        {
            // Matches the company name exactly. If ConsultarProductos has not run yet, reading
            // data from the null Productos_ServiciosSivetel throws.
            Montos = Productos_ServiciosSivetel.data.Where(d => d.nombre == Compania).ToList();
        }

        /// <summary>
        /// Follows the same pattern as the payment form. It builds a new validator each time and
        /// uppercases only the first error into mensajeError. When all rules pass, formularioOk is
        /// true and the message is empty.
        /// </summary>
        void Validaciones()
        {
            ValidationResult results = new vmRecargasSivetelValidaciones().Validate(this);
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
