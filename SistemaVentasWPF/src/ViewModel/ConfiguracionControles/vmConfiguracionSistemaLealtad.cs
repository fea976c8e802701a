/*
 * Asks the loyalty API for the business named in Settings.Default.NombreNegocio and exposes it as
 * Negocio, raising OnPropertyChanged so the bound view refreshes.
 */
using SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi;
using SistemaVentasWPF.cNegocio.Servicios;

namespace SistemaVentasWPF.ViewModel.ConfiguracionControles
{
    /// <summary>
    /// The shop as the loyalty API knows it.
    /// </summary>
    public class vmConfiguracionSistemaLealtad : ObservableBase
    {
        private SistemaLealtadApi sistemaLealtadApi = new SistemaLealtadApi();
        private Negocio _negocio;

        public Negocio Negocio
        {
            get { return _negocio; }
            set { _negocio = value; OnPropertyChanged("Negocio"); }
        }

        public async void ConsultarDatos()
        {
            // Because this method is async void, the caller can't await it or catch a failure of
            // the request.
            Negocio = await sistemaLealtadApi.ConsultarNegocio(Properties.Settings.Default.NombreNegocio);
        }
    }
}
