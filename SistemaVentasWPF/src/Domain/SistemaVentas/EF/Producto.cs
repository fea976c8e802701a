/*
 * A sellable product with a numeric Id, a string IdProducto code, name, brand, price, stock and
 * cost; the price is rounded on read. Flags cover inventory tracking, weighing, expiry lots, and
 * individual and negative sales. It also holds stock limits, a secondary product code and its
 * group links.
 */
using System;
using System.Collections.Generic;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    public partial class Producto
    {
        /// <summary>
        /// Starts ProductoGrupos as an empty HashSet, so it is never null on a new instance.
        /// </summary>
        public Producto()
        {
            ProductoGrupos = new HashSet<ProductoGrupo>();
        }

        public long Id { get; set; }
        public string IdProducto { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public string Marca { get; set; }
        private double precio;

        public double Precio
        {
            get
            {
                // Stores the raw price and rounds on each read, so 19.999 is reported as 20.
                return Math.Round(precio,2);
            }
            set
            {
                precio = value;

            }
        }
        public decimal Existencia { get; set; }
        public string Subproducto { get; set; }
        public double? Costo { get; set; }
        public bool? Inventario { get; set; }
        public bool? Gramaje { get; set; }
        public bool Caducidades { get; set; }
        public int? InventarioMax { get; set; }
        public int? InventarioMin { get; set; }
        public bool? VentaIndividual { get; set; }
        public bool? VentaNegativa { get; set; }
        public string ProductoSecundario { get; set; }

        public virtual ICollection<ProductoGrupo> ProductoGrupos { get; set; }
    }

}
