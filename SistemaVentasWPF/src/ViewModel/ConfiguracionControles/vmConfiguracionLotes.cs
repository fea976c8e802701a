/*
 * Loads the expiry-alert settings of the lots into Caducidades and CaducidadesBusqueda, and
 * applies one number of days to all of them through CaducidadesApplication. Each setter raises
 * OnPropertyChanged so that bound views refresh.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;

namespace SistemaVentasWPF.ViewModel.ConfiguracionControles
{
    /// <summary>
    /// The expiry-alert days of each product that keeps lots, and the days to give all at once.
    /// </summary>
    public class vmConfiguracionLotes : ObservableBase
    {
        private CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        private List<Caducidade> _caducidades = new List<Caducidade>();
        private List<Caducidade> _caducidadesBusqueda = new List<Caducidade>();
        private int _dias;

        public List<Caducidade> Caducidades
        {
            get { return _caducidades; }
            set { _caducidades = value; OnPropertyChanged("Caducidades"); }
        }
        public List<Caducidade> CaducidadesBusqueda
        {
            get { return _caducidadesBusqueda; }
            set { _caducidadesBusqueda = value; OnPropertyChanged("CaducidadesBusqueda"); }
        }
        public int Dias
        {
            get { return _dias; }
            set { _dias = value; OnPropertyChanged("Dias"); }
        }

        public void consultarCaducidades()
        {
            Caducidades = caducidadesApplication.configuracionAlerta();
            // Both properties then point at the same list: assigning a new list to
            // CaducidadesBusqueda leaves Caducidades as it was, but edits inside the list show
            // through both.
            CaducidadesBusqueda = Caducidades;
        }

        public void ActualizaTodos()
        {
            // Dias is 0 until the view sets it, and the lists are not read again here, so they
            // show the old days until consultarCaducidades runs again.
            caducidadesApplication.actulizaConfiguracionLoteTodos(Dias);
        }
    }
}
