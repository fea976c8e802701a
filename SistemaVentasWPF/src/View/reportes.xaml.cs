/*
 * A report screen with four tabs, each filled with its own control when its tab's Loaded event
 * fires. `TabItem.Name` decides which control is created.
 */
using System.Windows;
using System.Windows.Controls;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.View.ReportesControles;

namespace SistemaVentasWPF.View
{
    public partial class Reportes : UserControl
    {
        
        Resumen resumen;
        Generales generales;
        Tickets tickets;
        Cajas cajas;

        public Reportes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A tab whose name matches no case gets no content. Each run creates a fresh control that
        /// replaces the previous one in that tab.
        /// </summary>
        private void TabItem_Loaded(object sender, RoutedEventArgs e)
        {
            var Titem = sender as TabItem;
            switch (Titem.Name)
            {
                case "Generales":
                    generales = new Generales();
                    contenidoGenerales.Content = generales;
                    break;
                case "Resumen":
                    resumen = new Resumen();
                    contenidoResumen.Content = resumen;
                    break;
                case "Cajas":
                    cajas = new Cajas();
                    contenidoCajas.Content = cajas;
                    break;
                case "Tickets":
                    tickets = new Tickets();
                    contenidoTickets.Content = tickets;
                    break;
            }
        }
    }
}
