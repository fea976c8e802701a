using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.PaginationLogic;
using SistemaVentasWPF.cNegocio.PaginationLogic.Helpers;
using SistemaVentasWPF.cNegocio.SistemaVentas.helpers;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.View.ReportesControles
{
    /// <summary>
    /// Interaction logic for Cajas.xaml
    /// </summary>
    public partial class Cajas : UserControl
    {
        /// <summary>
        /// Only loads the XAML. Reportes creates it when the Cajas tab loads.
        /// </summary>
        public Cajas()
        {
            InitializeComponent();
        }
    }
}
