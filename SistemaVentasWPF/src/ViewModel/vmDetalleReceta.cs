/*
 * Holds the state of one recipe detail entry for binding: the recipe fields plus a product id and
 * quantity being edited. Setting idProducto, cantidad or idDetalleReceta reruns
 * vmDetalleRecetaValidaciones against the whole object and writes the outcome into formularioOk
 * and mensajeError, which come from ObservableBase. The recipe-level properties idReceta, codigo
 * and detalleRecetas only raise change notifications.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.View.Modal;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace SistemaVentasWPF.ViewModel
{
    public class vmDetalleReceta : ObservableBase
    {
        #region atributos
        private int _idReceta;
        private string _codigo;        
        private List<ConsDetalleReceta> _detalleRecetas;

        private string _idProducto;
        private decimal _cantidad;

        private int _idDetalleReceta;
        #endregion

        #region eventos
        /// <summary>
        /// Runs every rule but keeps just the first failure, upper-cased invariantly, so the form
        /// shows one message at a time; when all rules pass the message is cleared and formularioOk
        /// becomes true.
        /// </summary>
        private void validaciones()
        {
            var validar = new vmDetalleRecetaValidaciones().Validate(this);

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
        public int idReceta
        {
            get { return _idReceta; }
            set
            {
                _idReceta = value;
                OnPropertyChanged("idReceta");
            }
        }

        public string codigo
        {
            get { return _codigo; }
            set
            {
                _codigo = value;
                OnPropertyChanged("codigo");
            }
        }
              
        public List<ConsDetalleReceta> detalleRecetas
        {
            get { return _detalleRecetas; }
            set
            {
                _detalleRecetas = value;
                OnPropertyChanged("detalleRecetas");
            }
        }

        public string idProducto
        {
            get { return _idProducto; }
            set { _idProducto = value; OnPropertyChanged("idProducto"); validaciones(); }
        }
        public decimal cantidad
        {
            get { return _cantidad; }
            // Rounded to three decimals before storing, so 1.23456 becomes 1.235, and the
            // validator and any binding see the rounded value.
            set { _cantidad = Math.Round(value, 3); OnPropertyChanged("cantidad"); validaciones(); }
        }

        public int idDetalleReceta
        {
            get { return _idDetalleReceta; }
            set
            {
                _idDetalleReceta = value;
                OnPropertyChanged("idDetalleReceta");
                validaciones();
            }
        }
        #endregion
    }  
}
