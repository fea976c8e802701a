/*
 * Wraps a ProductoObs for a product form together with an action code and an edit flag. Whenever
 * Producto is replaced, it keeps a copy of the product's IdProducto in IdProductoTemp.
 */
using SistemaVentasWPF.ViewModel.observables;

namespace SistemaVentasWPF.ViewModel
{    
    public class vmFormularioProducto : ObservableBase
    {
        #region atributo
        ProductoObs producto;
        private string _IdProductoTemp;

        int accion;
        bool editar;
        #endregion

        #region setter/getter
        public ProductoObs Producto
        {
            get { return producto; }
            // Assigning null throws when IdProducto is read, after the change notification has
            // already been raised.
            set { producto = value; OnPropertyChanged("Producto"); IdProductoTemp = value.IdProducto; }
        }
        public int Accion
        {
            get { return accion; }
            set { accion = value; }
        }
        public bool Editar
        {
            get { return editar; }
            set { editar = value; OnPropertyChanged("Editar"); }
        }
        public string IdProductoTemp
        {
            get { return _IdProductoTemp; }
            set { _IdProductoTemp = value; }
        }
        #endregion
    }    
}
