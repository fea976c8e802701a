/*
 * Shows the inventory movements of one product in a grid. The constructor stores the product code
 * and calls cargarDatos. cargarDatos fetches that product's movements through
 * InventarioApplication.getMovimientos and binds the returned list to dtg.
 */
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para DetalleMovimientosInventario.xaml
    /// </summary>
    public partial class DetalleMovimientosInventario : UserControl
    {
        InventarioApplication inventarioApplication = new InventarioApplication();
        List<MovimientosInventarioProcedimiento> movimientosInventarios = new List<MovimientosInventarioProcedimiento>();
        private string _codigoProducto;
        public DetalleMovimientosInventario(string codigoProducto)
        {
            InitializeComponent();
            _codigoProducto = codigoProducto;
            cargarDatos();
            
        }
        private void cargarDatos()
        {
            movimientosInventarios =   inventarioApplication.getMovimientos(_codigoProducto);
            // WPF requires the Items collection to be empty before ItemsSource is assigned, so it
            // is cleared first.
            dtg.Items.Clear();
            dtg.ItemsSource = movimientosInventarios;
        }
    }
}
