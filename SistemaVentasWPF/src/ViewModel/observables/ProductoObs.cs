/*
 * Holds a product being edited as bindable properties that re-check themselves on every edit, plus
 * the FluentValidation rules they are checked against. Most setters store the value, raise
 * PropertyChanged and then call validaciones. That method validates the whole object and exposes
 * the first failing message through MensajeError, or an empty string when everything passes.
 * Precio, Costo and Existencia are rounded as they are set, so the stored value can differ from
 * the one assigned.
 */
using FluentValidation;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System;

namespace SistemaVentasWPF.ViewModel.observables
{
    /// <summary>
    /// NotEmpty treats a numeric default as empty, so a Precio or Costo of 0 fails it. A null or
    /// whitespace string also fails. The ProductoSecundario rule applies only when VentaIndividual
    /// is true, and a null VentaIndividual counts as false.
    /// </summary>
    public class ProductoObsValidator : AbstractValidator<ProductoObs>
    {
        public ProductoObsValidator()
        {
            RuleFor(p => p.IdProducto).NotEmpty().WithMessage("Indica un código correcto").NotEqual("").WithMessage("Código no puede ser 0");
            RuleFor(p => p.Nombre).NotEmpty().WithMessage("Indica un nombre").MinimumLength(4).WithMessage("El nombre es muy corto");
            RuleFor(p => p.Precio).NotEmpty().WithMessage("Indica un precio correcto").NotEqual(0).WithMessage("El precio no puede ser 0");
            RuleFor(p => p.Costo).NotEmpty().WithMessage("Indica un costo correcto");
            RuleFor(p => p.Marca).NotEmpty().WithMessage("Indica una marca");
            RuleFor(p=>p.ProductoSecundario).NotEmpty().WithMessage("Indica un producto secundario correcto").NotEqual("").WithMessage("Producto secundario no puede ser 0")
                .When(x=>x.VentaIndividual ?? false);
        }
    }
    /// <summary>
    /// VentaIndividual, VentaNegativa, Inventario and Gramaje start as false rather than null. This
    /// keeps the conditional rule off until VentaIndividual is explicitly set to true.
    /// </summary>
    public class ProductoObs : ObservableBase
    {
        private long id;
        private string idProducto;
        private string nombre;
        private string descripcion;
        private string marca;
        private double precio;
        private decimal existencia;
        private string subproducto;
        private double costo;
        private bool? inventario = false;
        private bool? gramaje = false;
        private bool caducidades;
        private int? inventarioMax;
        private int? inventarioMin;
        private bool? ventaIndividual = false;
        private bool? ventaNegativa = false;
        private string productoSecundario;
        private string mensajeError;
        public long Id
        {
            get { return id; }
            set
            {
                id = value;
                OnPropertyChanged("Id");
            }
        }     
        /// <summary>
        /// Validation covers every rule, not just the property that changed, so setting one field
        /// can surface an error about another. For example, setting Nombre first still reports the
        /// empty IdProducto message. Only the first error in result.Errors is kept, so fixing it
        /// may reveal the next one on the following edit.
        /// </summary>
        private void validaciones()
        { 
            ProductoObsValidator validador = new ProductoObsValidator();
            var result = validador.Validate(this);
          
            if (!result.IsValid)
            {
                foreach (var error in result.Errors)
                {
                    MensajeError = error.ErrorMessage;
                    break;
                }
            }
            else
            {
                MensajeError = "";
            }
        }
        public string IdProducto
        {
            get { return idProducto; }
            set
            {
                idProducto = value;
                OnPropertyChanged("IdProducto");
                validaciones();
            }
        }
        public string Nombre
        {
            get { return nombre; }
            set
            {
                nombre = value;
                OnPropertyChanged("Nombre");
                validaciones();
            }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                descripcion = value;
                OnPropertyChanged("Descripcion");
                validaciones();
            }
        }
        public string Marca
        {
            get { return marca; }
            set
            {
                marca = value;
                OnPropertyChanged("Marca");
                validaciones();
            }
        }
        /// <summary>
        /// Rounds to two decimals before storing, so 10.456 becomes 10.46, and validation sees the
        /// rounded value. A value that rounds to 0, such as 0.004, therefore fails the price rules.
        /// </summary>
        public double Precio
        {
            get { return precio; }
            set
            {
                precio =Math.Round(value,2);
                OnPropertyChanged("Precio");
                validaciones();
            }
        }
        /// <summary>
        /// Rounded to three decimals, so 1.23456 becomes 1.235. Unlike most setters it does not
        /// rerun validation.
        /// </summary>
        public decimal Existencia
        {
            get { return existencia; }
            set
            {
                existencia = Math.Round(value,3);
                OnPropertyChanged("Existencia");
            }
        }
        /// <summary>
        /// Stores and notifies without validating, as do Existencia and Caducidades.
        /// </summary>
        public string Subproducto
        {
            get { return subproducto; }
            set
            {
                subproducto = value;
                OnPropertyChanged("Subproducto");
            }
        }
        /// <summary>
        /// Rounded to two decimals like Precio, and a cost that rounds to 0 fails NotEmpty.
        /// </summary>
        public double Costo
        {
            get { return costo; }
            set
            {
                costo = Math.Round(value, 2);
                OnPropertyChanged("Costo");
                validaciones();
            }
        }
        public bool? Inventario
        {
            get { return inventario; }
            set
            {
                inventario = value;
                OnPropertyChanged("Inventario");
                validaciones();
            }
        }
        public bool? Gramaje
        {
            get { return gramaje; }
            set
            {
                gramaje = value;
                OnPropertyChanged("Gramaje");
                validaciones();
            }
        }
        public bool Caducidades
        {
            get { return caducidades; }
            set
            {
                caducidades = value;
                OnPropertyChanged("Caducidades");
            }
        }
        public int? InventarioMax
        {
            get { return inventarioMax; }
            set
            {
                inventarioMax = value;
                OnPropertyChanged("InventarioMax");
                validaciones();
            }
        }
        public int? InventarioMin
        {
            get { return inventarioMin; }
            set
            {
                inventarioMin = value;
                OnPropertyChanged("InventarioMin");
                validaciones();
            }
        }       
        /// <summary>
        /// Switching this on immediately makes the ProductoSecundario rule apply on the next
        /// validation. Switching it off drops that rule.
        /// </summary>
        public bool? VentaIndividual
        {
            get { return ventaIndividual; }
            set
            {
                ventaIndividual = value;
                OnPropertyChanged("VentaIndividual");
                validaciones();
            }
        }
        public bool? VentaNegativa
        {
            get { return ventaNegativa; }
            set
            {
                ventaNegativa = value;
                OnPropertyChanged("VentaNegativa");
                validaciones();
            }
        }
        public string ProductoSecundario
        {
            get { return productoSecundario; }
            set { productoSecundario = value; 
                OnPropertyChanged(nameof(ProductoSecundario));
                validaciones();
            }
        }
        /// <summary>
        /// Raises PropertyChanged even when the value is unchanged, so bindings refresh on every
        /// validation pass.
        /// </summary>
        public string MensajeError 
        {
            get => mensajeError; 
            set 
            {
                mensajeError = value;
                OnPropertyChanged("MensajeError");
            }
        }
      
    }
}
