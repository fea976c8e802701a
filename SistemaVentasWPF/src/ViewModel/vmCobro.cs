/*
 * Keeps the amounts on a checkout screen in step and links the sale to a loyalty client. Each
 * setter for a payment amount, the sale total or the points value re-runs actualizarCambio. That
 * method recomputes the change, caps the card, transfer and points amounts, and sets the card
 * commission. Looking up or registering a client goes through the loyalty service after a series
 * of modal prompts. ValidacionPuntos turns the client's balance into a spendable amount and looks
 * up the business id. UsarPuntos and AcumularPuntos then record the redemption and the earning
 * against that client and business id.
 */
using Newtonsoft.Json.Linq;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View;
using SistemaVentasWPF.View.Modal;
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Cliente = SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi.Cliente;

namespace SistemaVentasWPF.ViewModel
{
    public class vmCobro : ObservableBase
    {
        /// <summary>
        /// Service client for the loyalty system; every client lookup, registration and transaction
        /// in this class goes through this one instance.
        /// </summary>
        cNegocio.Servicios.SistemaLealtadApi sistemaLealtad = new cNegocio.Servicios.SistemaLealtadApi();
        /// <summary>
        /// Provides Encriptar256, which UsarPuntos uses to check the entered pin.
        /// </summary>
        Auxiliares auxiliares = new Auxiliares();
        notificacion notificacion;
        /// <summary>
        /// These three are written by UsarPuntos and AcumularPuntos from the service's transaction
        /// reply; they are plain fields and raise no change notification.
        /// </summary>
        public double saldoPuntos;
        public double puntosAcumulados;
        public double puntosUtilizados;

        private double transferencia;
        public double Transferencia
        {
            get { return transferencia; }
            // Every payment setter notifies and then re-runs actualizarCambio, so assigning one
            // amount can rewrite the others.
            set { transferencia = value; OnPropertyChanged(nameof(Transferencia)); actualizarCambio(); }
        }

        private double efectivo;
        public double Efectivo
        {
            get { return efectivo; }
            set { efectivo = value; OnPropertyChanged(nameof(Efectivo)); actualizarCambio(); }
        }

        private double tarjeta;
        public double Tarjeta
        {
            get { return tarjeta; }
            set { tarjeta = value; OnPropertyChanged(nameof(Tarjeta)); actualizarCambio(); }
        }

        private double venta;
        public double Venta
        {
            get { return venta; }
            set { venta = value; OnPropertyChanged(nameof(Venta)); actualizarCambio(); }
        }
        private double ventaComision;
        public double VentaComision
        {
            get { return ventaComision; }
            // Written only by actualizarCambio, as Venta plus the card commission; its setter
            // recomputes nothing.
            set { ventaComision = value; OnPropertyChanged(nameof(VentaComision));}
        }
        
        private double cambio;
        public double Cambio
        {
            get { return cambio; }
            set { cambio = value; OnPropertyChanged(nameof(Cambio)); }
        }
        private double comision;
        public double Comision
        {
            get { return comision; }
            set { comision = value; OnPropertyChanged(nameof(Comision)); }
        }
        private Visibility usaComision;

        public Visibility UsaComision
        {
            get { return usaComision; }
            set { usaComision = value; OnPropertyChanged(nameof(UsaComision)); }
        }


        private Cliente cliente;

        public Cliente Cliente
        {
            get { return cliente; }
            set { cliente = value; OnPropertyChanged(nameof(Cliente)); }
        }

        /// <summary>
        /// Spendable money value of the client's points, set by ValidacionPuntos from Cliente.Saldo
        /// and the points percentage setting.
        /// </summary>
        private double saldoCliente;
        public double SaldoCliente
        {
            get { return saldoCliente; }
            set { saldoCliente = value; OnPropertyChanged(nameof(SaldoCliente)); }
        }
        private double puntos;
        public double Puntos
        {
            get { return puntos; }
            // Money value of the points the customer spends; actualizarCambio counts it as payment
            // and caps it at SaldoCliente.
            set { puntos = value; OnPropertyChanged(nameof(Puntos)); actualizarCambio(); }
        }
        private bool permitePuntos;
        public bool PermitePuntos
        {
            get { return permitePuntos; }
            set { permitePuntos = value; OnPropertyChanged(nameof(PermitePuntos)); }
        }
        private Visibility negocioRegistrado;

        public Visibility NegocioRegistrado
        {
            get { return negocioRegistrado; }
            set { negocioRegistrado = value; OnPropertyChanged(nameof(NegocioRegistrado)); }
        }
        private Visibility mostrarCargando;

        public Visibility MostrarCargando
        {
            get { return mostrarCargando; }
            set { mostrarCargando = value; OnPropertyChanged(nameof(MostrarCargando)); }
        }
        /// <summary>
        /// Starts at 550 and is raised to 600 once ValidacionPuntos finds the business.
        /// </summary>
        private int altoVentana = 550;
        public int AltoVentana
        {
            get { return altoVentana; }
            set { altoVentana = value; OnPropertyChanged(nameof(AltoVentana)); }
        }

        /// <summary>
        /// Business id returned by the loyalty service; it stays 0 until ValidacionPuntos finds the
        /// business and is sent with every transaction.
        /// </summary>
        private int IdNegocio;
        private string abreviaturaNombre;

        public string AbreviaturaNombre
        {
           
            get { return abreviaturaNombre; }
            set { abreviaturaNombre = value; OnPropertyChanged(nameof(AbreviaturaNombre)); }
        }

        public vmCobro()
        {
            // Starts with a generic client so that bindings and ValidacionPuntos have a Cliente
            // before any search.
            Cliente = new Cliente { Nombres = "Cliente General" };
            AbreviaturaNombre = Cliente.Nombres;
            NegocioRegistrado = Visibility.Collapsed;
            MostrarCargando= Visibility.Collapsed;
            // Runs before any search, so SaldoCliente is first computed from the generic client.
            ValidacionPuntos();
        }

        /// <summary>
        /// Recomputes change, caps and commission from the current amounts. Cambio is the total
        /// paid minus Venta: with Venta 100 and Efectivo 120 it is 20. Assigning Tarjeta,
        /// Transferencia, Efectivo or Puntos below re-enters this method through their setters, so
        /// each cap is followed by a fresh recomputation with the capped values.
        /// </summary>
        private void actualizarCambio()
        {
            double montoPago = Efectivo + Tarjeta + Transferencia + Puntos;
            Cambio = montoPago - Venta;

            // A card amount above the sale replaces the whole payment: with Venta 100 and Tarjeta
            // 150, Tarjeta becomes 100 and the other two become 0. Transfer is checked only when
            // the card is within the sale.
            if (Tarjeta > Venta)
            {
                Tarjeta = Venta;
                Transferencia = 0;
                Efectivo = 0;
            }
            else if (Transferencia > Venta)
            {
                Transferencia = Venta;
                Tarjeta = 0;
                Efectivo = 0;
            }
            // Points can never exceed what the client may spend.
            if (Puntos > SaldoCliente)
            {
                Puntos = SaldoCliente;
            }
            // Payment is ready only when the change is not negative and there is a sale; paying
            // exactly Venta gives Cambio 0 and passes.
            formularioOk = ((Cambio < 0 || Venta == 0)) ? false : true;
            // The commission is a percentage of the card amount only: a setting of 3.5 with
            // Tarjeta 200 gives 7, so VentaComision is Venta plus 7. UsaComision only controls
            // visibility; the amount is computed either way.
            Comision = Tarjeta * (Properties.Settings.Default.Comision / 100);
            UsaComision = Properties.Settings.Default.UsaComision?Visibility.Visible:Visibility.Collapsed;
            VentaComision= Venta+ Comision;
        }

        /// <summary>
        /// Asks for a phone number in a modal and searches for the client. Because this is async
        /// void, callers cannot await it, and Cliente changes only after the service replies.
        /// Cancelling the modal does nothing.
        /// </summary>
        public async void BuscarCliente()
        {
            Cliente _cliente;
            var mgTelefono = new ModalGenerico("Celular", true, "Buscar cliente", 350, 150, string.Empty);

            if (mgTelefono.ShowDialog().Value)
            {
                _cliente = await sistemaLealtad.BuscarClientePorCelular(mgTelefono._ValorString);
                if (_cliente != null)
                {
                    Cliente = _cliente;
                    // Builds a short display name from the first four letters of the given name
                    // and the initials of both surnames; a shorter or missing name gives what it
                    // has.
                    AbreviaturaNombre = $"{string.Concat((Cliente.Nombres ?? "").Take(1)).ToUpper()}{string.Concat((Cliente.Nombres ?? "").Skip(1).Take(3))}... {string.Concat((Cliente.ApellidoPaterno ?? "").Take(1)).ToUpper()}... {string.Concat((Cliente.ApellidoMaterno ?? "").Take(1)).ToUpper()}... ";
                    // Recomputes SaldoCliente and the business lookup for the newly found client.
                    ValidacionPuntos();
                }
                else{
                   
                    // When no client is found, the current Cliente stays in place and only a
                    // notice is shown.
                    notificacion = new View.Modal.notificacion("Error", "no se encontró cliente registrado con el número " + mgTelefono._ValorString, "info");
                    notificacion.Show();
                }
            }
        }

        /// <summary>
        /// Prompts in turn for phone, given name, both surnames, email and pin, each in its own
        /// modal. Cancelling a modal or failing its length rule throws, and the catch below shows
        /// the message as a notice, so the service is called only after all six answers pass. Phone
        /// and pin must be exactly 10 and 4 characters; the other entries need at least 4.
        /// </summary>
        public async void RegistrarCliente()
        {
            var nombres = "";
            var celular = "";
            var correo = "";
            var paterno = "";
            var materno = "";
            try
            {
                var mgCelular = new ModalGenerico("Celular", true, "# Celular", 350, 150, string.Empty);

                if (!mgCelular.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el número celular");
                }

                if (mgCelular._ValorString.Length != 10)
                {
                    throw new Exception("Debe ser a 10 dígitos");
                }

                celular = mgCelular._ValorString;

                var mgNombre = new ModalGenerico("Nombres", true, "Nombres", 350, 150, string.Empty);

                if (!mgNombre.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el nombre para continuar");
                }
                if (mgNombre._ValorString.Length < 4)
                {
                    throw new Exception("indica un nombre válido");
                }

                nombres = mgNombre._ValorString;

                var mgApellidoP = new ModalGenerico("Apellido paterno", true, "Apellidos", 350, 150, string.Empty);

                if (!mgApellidoP.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el apellido paterno para continuar");
                }
                if (mgApellidoP._ValorString.Length < 4)
                {
                    throw new Exception("indica un apellido válido");
                }
                paterno = mgApellidoP._ValorString;
                var mgApellidoM = new ModalGenerico("Apellido materno", true, "Apellidos", 350, 150, string.Empty);

                if (!mgApellidoM.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el apellido materno para continuar");
                }
                if (mgApellidoM._ValorString.Length < 4)
                {
                    throw new Exception("indica un apellido válido");
                }
                materno = mgApellidoM._ValorString;


                var mgCorreo = new ModalGenerico("Correo", true, "Correo", 350, 150, string.Empty);

                if (!mgCorreo.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el Correo para continuar");
                }
                if (mgCorreo._ValorString.Length < 4)
                {
                    throw new Exception("indica un correo válido");
                }
                correo = mgCorreo._ValorString;

                var mgPin = new ModalGenerico("Pin de seguridad", true, "Pin de 4 dígitos", 350, 150, string.Empty);

                if (!mgPin.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el pin para continuar");
                }
                if (mgPin._ValorString.Length != 4)
                {
                    throw new Exception("El pin debe ser de 4 dígitos");
                }
                var pin = mgPin._ValorString;

                // New clients are sent with PorcentajeRetorno 10 and the pin as typed.
                var _cliente = new Cliente
                {
                    Nombres = nombres,
                    ApellidoMaterno = materno,
                    ApellidoPaterno = paterno,
                    Correo = correo,
                    Celular = celular,
                    Pin = pin,
                    PorcentajeRetorno=10
                };

                // Cliente becomes whatever the service returns; an exception from this call also
                // reaches the catch below and shows as a notice.
                Cliente =await sistemaLealtad.RegistrarCliente(_cliente);

                notificacion = new View.Modal.notificacion("Registrado correctamente", Cliente.Nombres + " se registró correctamente", "correcto"); notificacion.Show();

            }
            catch (Exception ex)
            {
                notificacion = new View.Modal.notificacion("Operación cancelada", ex.Message, "info"); notificacion.Show();

            }
           
        }
        /// <summary>
        /// Does work only when the points percentage setting is above zero. SaldoCliente is
        /// Cliente.Saldo times that percentage over 100, rounded to two decimals, and a positive
        /// result enables PermitePuntos. It then looks up the business by the configured name. When
        /// found, it stores the id, shows the business section, hides the loading indicator and
        /// raises the window height; otherwise it hides the business section.
        /// </summary>
        private async void ValidacionPuntos()
        {
            if (Properties.Settings.Default.PorcentajeValorPuntos > 0)
            {
                MostrarCargando = Visibility.Visible;
                SaldoCliente = Math.Round((Cliente.Saldo * (Properties.Settings.Default.PorcentajeValorPuntos / 100)),2);

                // PermitePuntos is set only here and only to true; a zero balance leaves it as it
                // was.
                if (SaldoCliente > 0)
                {
                    PermitePuntos = true;
                }
                var negocio = await sistemaLealtad.ConsultarNegocio(Properties.Settings.Default.NombreNegocio);

                if (negocio != null)
                {
                    IdNegocio = negocio.id;
                    NegocioRegistrado = Visibility.Visible;
                    MostrarCargando = Visibility.Collapsed;
                    AltoVentana = 600;
                }
                else
                {
                    NegocioRegistrado = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Redeems the points entered in Puntos, and does nothing when Puntos is 0. Unlike
        /// RegistrarCliente, it throws failures to the caller, which awaits this task.
        /// </summary>
        public async Task UsarPuntos()
        {
            if (Puntos > 0)
            {
                var mgCorreo = new ModalGenerico("Pin de seguridad", true, "Autorización", 150, 150, string.Empty);

                if (!mgCorreo.ShowDialog().Value)
                {
                    throw new Exception("Debes indicar el pin para continuar");
                }
                if (mgCorreo._ValorString.Length != 4)
                {
                    throw new Exception("Debes indicar el pin correcto");
                }
                // The typed pin is passed through Encriptar256 and compared with Cliente.Pin; only
                // a match lets the redemption go on.
                if (auxiliares.Encriptar256(mgCorreo._ValorString) != Cliente.Pin)
                {
                    throw new Exception("Debes indicar el pin es incorrecto");
                }
                // Turns the money value back into points by dividing by the percentage over 100,
                // the reverse of how SaldoCliente is derived.
                var montoUtilizar = (puntos / (Properties.Settings.Default.PorcentajeValorPuntos / 100));

                var transacion = await sistemaLealtad.RegistrarTransaccion(Cliente.id, montoUtilizar, "res", IdNegocio);
                // TotalConsumo comes back as text and is parsed here; text that double.Parse
                // cannot read throws.
                puntosUtilizados = double.Parse(transacion.TotalConsumo);
            }
        }

        /// <summary>
        /// Records the earning for this sale. Only Venta minus Puntos is sent, so the part paid
        /// with points earns nothing: Venta 100 with Puntos 20 sends 80. Uses IdNegocio as
        /// ValidacionPuntos left it.
        /// </summary>
        public async Task AcumularPuntos()
        {

            var transacion = await sistemaLealtad.RegistrarTransaccion(Cliente.id, Venta-Puntos, "sum", IdNegocio);
            puntosAcumulados = double.Parse(transacion.PuntosAcumulados);
            saldoPuntos = double.Parse(transacion.SaldoNuevo);
        }

    }
}
