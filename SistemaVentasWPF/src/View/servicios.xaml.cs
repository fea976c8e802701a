/*
 * A user control for services that only loads its XAML; no behavior is defined in this
 * code-behind.
 */
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.cNegocio.SistemaVentas.helpers;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Servicios.xaml
    /// </summary>
    public partial class Servicios : UserControl
    {
    
        public Servicios()
        {
            InitializeComponent();
        }
    }
}
