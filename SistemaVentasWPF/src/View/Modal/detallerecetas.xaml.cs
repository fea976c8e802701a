/*
 * Edits the lines of one recipe. A grid lists its detail lines and a combo box offers every
 * product. The constructor stores the recipe id and product code in the view model, loads the
 * product list once, binds the view model and calls cargarDatos. idDetalleReceta acts as the mode
 * switch: 0 means a save adds a new line, and a nonzero value, set by btnEditar_Click, means it
 * updates the existing line. After each successful save or delete, cargarDatos reloads the lines
 * and puts the form back in add mode.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para DetalleRecetas.xaml
    /// </summary>
    public partial class DetalleRecetas : UserControl
    {
        notificacion notificacion;
        RecetasApplication recetasApplication = new RecetasApplication();
        private int _idReceta;
        vmDetalleReceta _vmDetalleReceta = new vmDetalleReceta();
        Auxiliares auxiliares = new Auxiliares();
        /// <summary>
        /// Filled once in the constructor and rebound to the combo box on every cargarDatos call.
        /// </summary>
        List<Producto> productos = new List<Producto>();
        ProductosApplication productosApplication = new ProductosApplication();
        public DetalleRecetas(int idReceta, string idProducto)
        {
            InitializeComponent();
            _vmDetalleReceta.idReceta = idReceta;
            _vmDetalleReceta.codigo = idProducto;
            _idReceta = idReceta;
            productos = productosApplication.mostrarProductos();
            DataContext = _vmDetalleReceta;
            cargarDatos();
        }
        private void cargarDatos()
        {
           // Lines are read again from RecetasApplication, so the grid shows what was stored after
           // each change.
           _vmDetalleReceta.detalleRecetas = recetasApplication.detalleRecetas(_idReceta);
            dtg.ItemsSource = _vmDetalleReceta.detalleRecetas;
            // Cantidad 0, idProducto "0" and idDetalleReceta 0 clear the form and return it to add
            // mode.
            _vmDetalleReceta.cantidad = 0;
            _vmDetalleReceta.idProducto = "0";
            _vmDetalleReceta.idDetalleReceta = 0;
            cmbProductos.ItemsSource = productos;
        }

        private void btnAgregarProducto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_vmDetalleReceta.formularioOk)
                {
                    // Zero means no line was picked with Editar, so a new DetalleReceta is built
                    // and registered.
                    if (_vmDetalleReceta.idDetalleReceta == 0)
                    {
                        DetalleReceta detalleReceta = new DetalleReceta();
                        detalleReceta.SubProducto = _vmDetalleReceta.idProducto;
                        detalleReceta.IdReceta = _vmDetalleReceta.idReceta;
                        detalleReceta.Cantidad = _vmDetalleReceta.cantidad;
                        recetasApplication.registrarDetalle(detalleReceta);
                        notificacion = new notificacion("Listo", $"Producto {_vmDetalleReceta.idProducto} se agregó correctamente", "correcto");
                        notificacion.Show();
                    }
                    else { 
                        // The line to update is found by recipe id and product code, not by
                        // idDetalleReceta; only Cantidad is changed before saving.
                        DetalleReceta detalleReceta = recetasApplication.consDetalle_Producto_Receta(_vmDetalleReceta.idReceta, _vmDetalleReceta.idProducto);
                        detalleReceta.Cantidad = _vmDetalleReceta.cantidad;
                        recetasApplication.actDetalle(detalleReceta);
                        notificacion = new notificacion("Listo", $"Producto {_vmDetalleReceta.idProducto} se actualizó correctamente", "correcto");
                        notificacion.Show();
                    }
                    cargarDatos();
                }
                else
                {
                    // An invalid form saves nothing and shows the view model's message as info.
                    notificacion = new notificacion("Error", _vmDetalleReceta.mensajeError, "info");
                    notificacion.Show();
                }

            }catch(Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled for the whole-number fields.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }

        private void TextBox_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Handled for the fields that accept a decimal point.
            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            btnAgregar.IsChecked = true;
            // Each row's button carries that line's product code as its CommandParameter.
            string codigoProducto = ((Button)sender).CommandParameter as string;
            DetalleReceta detalleReceta = recetasApplication.consDetalle_Producto_Receta(_vmDetalleReceta.idReceta, codigoProducto);

            _vmDetalleReceta.idProducto = codigoProducto;
            // Filling idDetalleReceta with a nonzero id switches the next save to update mode.
            _vmDetalleReceta.cantidad = (decimal)detalleReceta.Cantidad;
            _vmDetalleReceta.idDetalleReceta = detalleReceta.IdDetalleReceta;
        }

        private void btnEliminar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string codigoProducto = ((Button)sender).CommandParameter as string;
                DetalleReceta detalleReceta = recetasApplication.consDetalle_Producto_Receta(_vmDetalleReceta.idReceta, codigoProducto);
                // Deletion uses the IdDetalleReceta of the line found by recipe and product code.
                recetasApplication.EliminarDetalle(detalleReceta.IdDetalleReceta);
                notificacion = new notificacion("Listo", $"Producto {detalleReceta.SubProducto} se eliminó correctamente", "correcto");
                notificacion.Show();
                cargarDatos();
            }
            catch (Exception ex)
            {
                notificacion = new notificacion("Error", ex.Message, "error");
                notificacion.Show();
            }
        }

        private void cmbProductos_GotFocus(object sender, RoutedEventArgs e)
        {
            // Opening the list on focus shows the products without an extra click.
            cmbProductos.IsDropDownOpen = true;
        }
    }
}
