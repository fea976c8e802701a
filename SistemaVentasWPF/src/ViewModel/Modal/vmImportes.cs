/*
 * Loads the importes from PagosApplication into a bound list; the list starts empty, so the window
 * shows no rows until ConsultarDatos has run.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;

namespace SistemaVentasWPF.ViewModel.Modal
{
    /// <summary>
    /// The pending importes, each paid from the Importes window.
    /// </summary>
    public class vmImportes : ObservableBase
    {
        private PagosApplication pagosApplication = new PagosApplication();
        private List<Importe> _importes = new List<Importe>();

        public List<Importe> Importes
        {
            get { return _importes; }
            set { _importes = value; OnPropertyChanged("Importes"); }
        }

        public void ConsultarDatos()
        {
            // Assigning through the property rather than the field raises the change notice that
            // the binding needs to redraw.
            Importes = pagosApplication.Importes();
        }
    }
}
