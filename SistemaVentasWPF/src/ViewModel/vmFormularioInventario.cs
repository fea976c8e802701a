/*
 * Holds an inventory movement form: product, quantity, lot and expiry date, cost and price, plus
 * flags that decide which fields matter. Nearly every setter raises a change notification and
 * reruns vmFormularioInventarioValidaciones, reporting the first error through formularioOk and
 * mensajeError from ObservableBase. Numeric inputs are rounded on assignment, so validation
 * compares the stored, rounded values.
 */
using SistemaVentasWPF.View.Modal;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;

namespace SistemaVentasWPF.ViewModel
{
    public class vmFormularioInventario : ObservableBase
    {
        private string _idProducto;
        private bool _gramaje;
        private Visibility _usaGramaje;
        private Visibility _noUsaGramaje;
        private string _nomProducto;
        private bool _caducidades;
        private decimal _cantidad;
        private string _lote;
        private DateTime _fecha;        
        private string _nomUsuario;
        private int _movimiento;
        private decimal _existencia;
        private double _costo;
        private double _precio;

        #region eventos

        /// <summary>
        /// Only the first failing rule is kept, upper-cased; a fully valid form clears the message
        /// and sets formularioOk to true.
        /// </summary>
        private void validaciones()
        {
            var validar = new vmFormularioInventarioValidaciones().Validate(this);

            if (!validar.IsValid)
            {
                formularioOk = false;
                foreach (var error in validar.Errors)
                {
                    mensajeError = error.ErrorMessage.ToUpperInvariant(); break;
                }
            }
            else
            {
                formularioOk = true;
                mensajeError = "";
            }
        }
        #endregion

        #region setter/getter
        public string idProducto
        {
            get { return _idProducto; }
            set { _idProducto = value; OnPropertyChanged("idProducto"); validaciones(); }
        }
        public string nomProducto
        {
            get { return _nomProducto; }
            set { _nomProducto = value; OnPropertyChanged("nomProducto"); validaciones(); }
        }
        /// <summary>
        /// When true, the validator also requires lote and a fecha no earlier than the current
        /// time.
        /// </summary>
        public bool caducidades
        {
            get { return _caducidades; }
            set { _caducidades = value; OnPropertyChanged("caducidades"); validaciones(); }
        }        
        public decimal cantidad
        {
            get { return _cantidad; }
            set
            {
                // Rounded to three decimals, so 0.0004 becomes 0 and fails the positive-quantity
                // rule unless Gramaje is on.
                _cantidad = Math.Round(value, 3);
                OnPropertyChanged("cantidad");
                validaciones();
            }
        }
        public string lote
        {
            get { return _lote; }
            set
            {
                _lote = value;
                OnPropertyChanged("lote");
                validaciones();
            }
        }
        public DateTime fecha
        {
            get { return _fecha; }            
            set { _fecha = value; OnPropertyChanged("fecha"); validaciones(); }
        }
        public string nomUsuario
        {
            get { return _nomUsuario; }
            set { _nomUsuario = value; OnPropertyChanged("nomUsuario"); validaciones(); }
        }
        /// <summary>
        /// Must be nonzero for the form to pass.
        /// </summary>
        public int movimiento
        {
            get { return _movimiento; }
            set { _movimiento = value;  OnPropertyChanged("movimiento"); validaciones(); }
        }
        public decimal existencia
        {
            get { return _existencia; }
            // Rounded like cantidad but does not rerun validation, since no rule reads it.
            set { _existencia = Math.Round(value, 3); OnPropertyChanged("existencia");  }
        }
        public double costo
        {
            get { return _costo; }
            set 
            {
                // Rounded to two decimals before the cost-below-price check, so 9.999 becomes 10
                // and fails when precio is 10.
                _costo = Math.Round(value, 2);
                OnPropertyChanged("costo");
                validaciones();
            }
        }
        public double precio
        {
            get { return _precio; }
            set 
            { 
                _precio = Math.Round(value, 2);
                OnPropertyChanged("precio");
                validaciones();
            }
        }
        /// <summary>
        /// Relaxes the quantity rule to allow zero. It does not change UsaGramaje or NoUsaGramaje,
        /// which are set separately.
        /// </summary>
        public bool Gramaje
        {
            get { return _gramaje; }
            set
            {
                _gramaje = value;
                OnPropertyChanged("Gramaje");
                validaciones();
            }
        }
        /// <summary>
        /// Stored as given and not derived from Gramaje, so callers keep it and NoUsaGramaje in
        /// step.
        /// </summary>
        public Visibility UsaGramaje
        {
            get { return _usaGramaje; }
            set { _usaGramaje = value; OnPropertyChanged("UsaGramaje"); validaciones(); }
        }
        public Visibility NoUsaGramaje
        {
            get { return _noUsaGramaje; }
            set { _noUsaGramaje = value; OnPropertyChanged("NoUsaGramaje"); validaciones(); }
        }

        #endregion
    }
}
