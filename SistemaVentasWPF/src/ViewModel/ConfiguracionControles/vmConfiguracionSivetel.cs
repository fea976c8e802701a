/*
 * Holds the Sivetel account fields and the two commissions for the settings view. The account is
 * read and saved through SivetelApplication, which works with RepoSivetel and a SivetelServices
 * client aimed at URL_SIVETEL. The commissions go to the application's Settings instead, so
 * Guardar and GuardarSettings save the two separately. ConsultarConfiguracion fills the account
 * fields first and then the balances.
 */
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Properties;
using SistemaVentasWPF.View.Modal;

namespace SistemaVentasWPF.ViewModel.ConfiguracionControles
{
    /// <summary>
    /// The Sivetel account (account, user, password), its balances, and the commissions added to
    /// top-ups and bill payments.
    /// </summary>
    public class vmConfiguracionSivetel : ObservableBase
    {
        private const string URL_SIVETEL = "https://app.sivetel.com/ApiWS/";
        private SivetelApplication sivetelApplication = new SivetelApplication(new RepoSivetel(), new SivetelServices(URL_SIVETEL));
        private string _cuenta;
        private string _usuario;
        private string _contrasena;
        private string _saldoTiempoAire;
        private string _saldoPagoServicios;
        /// <summary>
        /// Read from Settings once, when the view model is built; changes made elsewhere later show
        /// only in a new instance.
        /// </summary>
        private double _comisionRecarga = Settings.Default.ComisionRecarga;
        private double _comisionServicios = Settings.Default.ComisionServicios;

        public string Cuenta
        {
            get { return _cuenta; }
            set { _cuenta = value; OnPropertyChanged("Cuenta"); }
        }
        public string Usuario
        {
            get { return _usuario; }
            set { _usuario = value; OnPropertyChanged("Usuario"); }
        }
        public string Contrasena
        {
            get { return _contrasena; }
            set { _contrasena = value; OnPropertyChanged("Contrasena"); }
        }
        public string SaldoTiempoAire
        {
            get { return _saldoTiempoAire; }
            set { _saldoTiempoAire = value; OnPropertyChanged("SaldoTiempoAire"); }
        }
        public string SaldoPagoServicios
        {
            get { return _saldoPagoServicios; }
            set { _saldoPagoServicios = value; OnPropertyChanged("SaldoPagoServicios"); }
        }
        public double ComisionRecarga
        {
            get { return _comisionRecarga; }
            set { _comisionRecarga = value; OnPropertyChanged("ComisionRecarga"); }
        }
        public double ComisionServicios
        {
            get { return _comisionServicios; }
            set { _comisionServicios = value; OnPropertyChanged("ComisionServicios"); }
        }

        /// <summary>
        /// Loads the saved account and asks Sivetel for its balances.
        /// </summary>
        public async void ConsultarConfiguracion()
        {
            // The account fields are set before the balance request, so they appear while that
            // request is awaited.
            Sivetel sivetel = sivetelApplication.Consultar();
            Cuenta = sivetel.Cuenta;
            Usuario = sivetel.Usuario;
            Contrasena = sivetel.Pass;
            var saldo = await sivetelApplication.ConsultarSaldo();
            // The null-conditional chain leaves a balance null, shown blank, when the response or
            // its data is missing.
            SaldoTiempoAire = saldo?.data?.tiempoaire;
            SaldoPagoServicios = saldo?.data?.pagoservicios;
        }

        public void Guardar()
        {
            // Contrasena goes into Pass; if this call throws, the notificacion below is never
            // shown.
            sivetelApplication.CrearActualizarConfiguracion(new Sivetel { Cuenta = Cuenta, Usuario = Usuario, Pass = Contrasena });
            new notificacion("Sivetel", "Se guardó la cuenta", "correcto").Show();
        }

        public void GuardarSettings()
        {
            Settings.Default.ComisionRecarga = ComisionRecarga;
            Settings.Default.ComisionServicios = ComisionServicios;
            // Without Save, the new commissions would last only until the application closes.
            Settings.Default.Save();
            new notificacion("Sivetel", "Se guardaron las comisiones", "correcto").Show();
        }
    }
}
