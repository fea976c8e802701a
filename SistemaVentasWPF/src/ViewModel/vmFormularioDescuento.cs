/*
 * Backs a discount form that targets either one product or every product of a group, switched by
 * UsaGrupos. Most setters raise a change notification and then rerun
 * vmFormularioDescuentoValidaciones, so formularioOk and mensajeError from ObservableBase track
 * the current input. Saving goes through DescuentosApplication with the view model itself as the
 * payload. RegistrarDescuento updates or creates a single discount, while RegistrarDescuentoGrupo
 * loads the group's products through GruposApplication and creates one discount per product by
 * rewriting idProducto and IdGrupo before each call.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.View.Modal;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SistemaVentasWPF.ViewModel
{
    public class vmFormularioDescuento : ObservableBase
    {
        #region atributos
        /// <summary>
        /// Replaced on every save; it holds the last confirmation window that was shown.
        /// </summary>
        notificacion notificacion;

        private List<Grupo> _grupos;
        private Grupo _grupo;
        private bool _UsaGrupos;

        private int _idGrupo;
        private int _idDescuento;
        private string _idProducto;
        private bool _porPiezas;
        private int _tipoDescuento;
        private DateTime _fehcaInicio;
        private DateTime _fechaFin;
        private string _horaInicio;
        private string _horaFin;
        private double _descuento;
        private int _piezas;
        #endregion  

        #region DLLs        
        private GruposApplication gruposApplication = new GruposApplication();
        private DescuentosApplication descuentosApplication = new DescuentosApplication();        
        #endregion

        #region eventos
        private void validaciones()
        {
            var validar = new vmFormularioDescuentoValidaciones().Validate(this);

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
        public int idDescuento
        {
            get { return _idDescuento; }
            // Raises no notification and runs no validation; RegistrarDescuento reads it to choose
            // between update and create.
            set { _idDescuento = value; }
        }
        public string idProducto
        {
            get { return _idProducto; }
            set
            {
                _idProducto = value;
                OnPropertyChanged("idProducto");
                validaciones();
            }
        }
        public bool porPiezas
        {
            get { return _porPiezas; }
            set { _porPiezas = value; OnPropertyChanged("porPiezas"); validaciones(); }
        }
        public int tipoDescuento
        {
            get { return _tipoDescuento; }
            set
            {
                _tipoDescuento = value;

                // Values 2 and 3 switch porPiezas on and any other value switches it off.
                // _tipoDescuento is stored first, so the validation fired by porPiezas already
                // sees the new type, which also decides whether the piezas rule applies.
                if (_tipoDescuento == 2 || _tipoDescuento == 3)
                {
                    porPiezas = true;
                }
                else
                {
                    porPiezas = false;
                }

                OnPropertyChanged("tipoDescuento");
                validaciones();
            }
        }
        public DateTime fechaInicio
        {
            get { return _fehcaInicio; }
            set { _fehcaInicio = value; OnPropertyChanged("fechaInicio"); validaciones(); }
        }
        public DateTime fechaFin
        {
            get { return _fechaFin; }
            set { _fechaFin = value; OnPropertyChanged("fechaFin"); validaciones(); }
        }
        public string horaInicio
        {
            get { return _horaInicio; }
            set { _horaInicio = value; OnPropertyChanged("horaInicio"); validaciones(); }
        }
        public string horaFin
        {
            get { return _horaFin; }
            set { _horaFin = value; OnPropertyChanged("horaFin"); validaciones(); }
        }
        public double descuento
        {
            get { return _descuento; }
            set { _descuento = value; OnPropertyChanged("descuento"); validaciones(); }
        }
        public int piezas
        {
            get { return _piezas; }
            set { _piezas = value; OnPropertyChanged("piezas"); validaciones(); }
        }

        public List<Grupo> Grupos
        {
            get { return _grupos; }
            set { _grupos = value; OnPropertyChanged("Grupos"); validaciones(); }
        }
        public bool UsaGrupos
        {
            get { return _UsaGrupos; }
            // MostrarGrupos and MostrarProductos read this flag, so their change is announced too.
            set { _UsaGrupos = value; OnPropertyChanged("UsaGrupos"); OnPropertyChanged("MostrarGrupos"); OnPropertyChanged("MostrarProductos"); validaciones(); }
        }
        public Grupo Grupo
        {
            get { return _grupo; }
            set { _grupo = value; OnPropertyChanged("Grupo"); validaciones(); }
        }

        /// <summary>
        /// Exactly one of MostrarGrupos and MostrarProductos is Visible at a time: UsaGrupos true
        /// shows the group picker and collapses the product one, and false does the reverse.
        /// </summary>
        public Visibility MostrarGrupos
        {
            get
            {
                if (!UsaGrupos)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        public Visibility MostrarProductos
        {
            get
            {
                if (UsaGrupos)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        #endregion

        #region metodos
        public int IdGrupo
        {
            get { return _idGrupo; }
            set
            {
                _idGrupo = value;
                OnPropertyChanged("IdGrupo");
                validaciones();
            }
        }

        /// <summary>
        /// Loads the group list only while UsaGrupos is on; otherwise Grupos keeps whatever it
        /// already held.
        /// </summary>
        public void ConsultarGrupos()
        {
            if (UsaGrupos)
            {
                Grupos = gruposApplication.consGrupos();
            }
        }
        /// <summary>
        /// A nonzero idDescuento is treated as an existing discount and updated, while zero creates
        /// a new one. The confirmation is shown only after the application call returns.
        /// </summary>
        public void RegistrarDescuento()
        {
            if (idDescuento != 0)
            {
                descuentosApplication.actualizarDescuento(this);
                notificacion = new notificacion("Correcto", "Descuento se actualizó correctamente", "correcto");
            }
            else
            {                
                descuentosApplication.nuevoDescueto(this);
                notificacion = new notificacion("Correcto", "Descuento se creo correctamente", "correcto");
            }
            notificacion.Show();
        }

        public void RegistrarDescuentoGrupo()
        {
            // Grupo must be set before calling; a null Grupo makes this line throw before anything
            // is saved.
            var productos = gruposApplication.consProductosDeGrupo(this.Grupo.IdGrupo);            

            // A null or empty product list aborts with an exception, so no discount is created and
            // no confirmation is shown.
            if (productos == null || productos.Count == 0)
            {
                throw new Exception("No cuenta con productos asignados");
            }

            // The same view model is reused as the payload for each product. idProducto and
            // IdGrupo are overwritten, each assignment reruns validation, and nuevoDescueto is
            // then called with the current values. For a group with products A and B, two calls
            // are made and idProducto ends as B. If a call throws, the earlier products have
            // already been passed to nuevoDescueto.
            foreach (var item in productos)
            {
                idProducto = item.IdProducto;
                IdGrupo = this.Grupo.IdGrupo;
                descuentosApplication.nuevoDescueto(this);
            }
            
            // Shown once for the whole group, and only after every product has been processed.
            notificacion = new notificacion("Correcto", "Descuento se creo correctamente", "correcto");
            notificacion.Show();
        }
        #endregion
    }
}
