/*
 * Shows the cash movements it is given in the dtg grid, with no further processing.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;
using System.Windows;


namespace SistemaVentasWPF.View.Modal
{
    
    public partial class mMovimientosCaja : Window
    {
        

        public mMovimientosCaja(List<MovimientosCaja> movimientos)
        {
            InitializeComponent();
            dtg.ItemsSource = movimientos;
        }
    }
}
