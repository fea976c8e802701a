using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel.observables;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Input;

namespace SistemaVentasWPF.cNegocio
{
    /// <summary>
    /// Helpers shared by the screens and services: password hashes, key filters for numeric boxes,
    /// list-to-table conversion for printing, and the copy between Producto and its form model.
    /// </summary>
    public class Auxiliares
    {
        /// <summary>
        /// One-way hash of a user password (SHA-1), as lower-case hex text.
        /// </summary>
        public string Encriptar(string texto)
        {
            return Hex(SHA1.HashData(Encoding.UTF8.GetBytes(texto ?? "")));
        }

        /// <summary>
        /// SHA-256 of the text, as lower-case hex text (the loyalty PIN).
        /// </summary>
        public string Encriptar256(string texto)
        {
            return Hex(SHA256.HashData(Encoding.UTF8.GetBytes(texto ?? "")));
        }

        private static string Hex(byte[] bytes)
        {
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        /// <summary>
        /// True (block the key) for anything but digits and the editing and moving keys.
        /// </summary>
        public bool Evento_permitirSoloNumeros(Key key)
        {
            return !((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9) || teclaDeEdicion(key));
        }

        /// <summary>
        /// As Evento_permitirSoloNumeros, also letting the decimal point through.
        /// </summary>
        public bool Evento_permitirSoloNumerosConDecimal(Key key)
        {
            return Evento_permitirSoloNumeros(key) && key != Key.OemPeriod && key != Key.Decimal;
        }

        private static bool teclaDeEdicion(Key key)
        {
            return key == Key.Back || key == Key.Delete || key == Key.Tab
                || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End;
        }

        /// <summary>
        /// One column for each public property, in declaration order (the ticket reads the columns by
        /// index), and one row for each item.
        /// </summary>
        public DataTable ToDataTable<T>(List<T> items)
        {
            DataTable tabla = new DataTable(typeof(T).Name);
            PropertyInfo[] propiedades = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo propiedad in propiedades)
            {
                tabla.Columns.Add(propiedad.Name, Nullable.GetUnderlyingType(propiedad.PropertyType) ?? propiedad.PropertyType);
            }
            foreach (T item in items)
            {
                object[] valores = new object[propiedades.Length];
                for (int i = 0; i < propiedades.Length; i++)
                {
                    valores[i] = propiedades[i].GetValue(item) ?? DBNull.Value;
                }
                tabla.Rows.Add(valores);
            }
            return tabla;
        }

        public ProductoObs producto_a_productoObs(Producto p)
        {
            return new ProductoObs
            {
                Id = p.Id,
                IdProducto = p.IdProducto,
                Nombre = p.Nombre,
                Descripcion = p.Descripcion,
                Marca = p.Marca,
                Precio = p.Precio,
                Existencia = p.Existencia,
                Subproducto = p.Subproducto,
                Costo = p.Costo ?? 0,
                Inventario = p.Inventario,
                Gramaje = p.Gramaje,
                Caducidades = p.Caducidades,
                InventarioMax = p.InventarioMax,
                InventarioMin = p.InventarioMin,
                VentaIndividual = p.VentaIndividual,
                VentaNegativa = p.VentaNegativa,
                ProductoSecundario = p.ProductoSecundario
            };
        }

        public Producto productoObs_a_producto(ProductoObs p)
        {
            return new Producto
            {
                Id = p.Id,
                IdProducto = p.IdProducto,
                Nombre = p.Nombre,
                Descripcion = p.Descripcion,
                Marca = p.Marca,
                Precio = p.Precio,
                Existencia = p.Existencia,
                Subproducto = p.Subproducto,
                Costo = p.Costo,
                Inventario = p.Inventario,
                Gramaje = p.Gramaje,
                Caducidades = p.Caducidades,
                InventarioMax = p.InventarioMax,
                InventarioMin = p.InventarioMin,
                VentaIndividual = p.VentaIndividual,
                VentaNegativa = p.VentaNegativa,
                ProductoSecundario = p.ProductoSecundario
            };
        }
    }
}
