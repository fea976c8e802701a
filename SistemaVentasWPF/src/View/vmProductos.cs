/*
 * Holds the product list and the loading message that the Productos view binds to. Each setter
 * stores the value and raises PropertyChanged through ObservableBase.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel;
using System.Collections.Generic;

namespace SistemaVentasWPF.View
{
    public class vmProductos : ObservableBase
    {
        private List<Producto> _productos;
        /// <summary>
        /// Notification only happens when the whole list is replaced. Adding to the existing List
        /// does not update bound controls, and the list starts as null until the first load.
        /// </summary>
        public List<Producto> Productos
        {
            get { return _productos; }
            set
            {
                _productos = value;
                OnPropertyChanged("Productos");
            }
        }

        private string _mensajeCargando;
        public string MensajeCargando
        {
            get { return _mensajeCargando; }
            set
            {
                _mensajeCargando = value;
                OnPropertyChanged("MensajeCargando");
            }
        }

        /// <summary>
        /// Starts as an empty list, unlike Productos, which stays null until it is assigned.
        /// </summary>
        private List<Producto> _productosBusqueda = new List<Producto>();
        public List<Producto> ProductosBusqueda
        {
            get { return _productosBusqueda; }
            set
            {
                _productosBusqueda = value;
                OnPropertyChanged("ProductosBusqueda");
            }
        }


        private string _busqueda;
        public string Busqueda
        {
            get { return _busqueda; }
            set
            {
                _busqueda = value;
                OnPropertyChanged("Busqueda");
            }
        }
    }


}
