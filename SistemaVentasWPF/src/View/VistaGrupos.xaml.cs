/*
 * Fills the wrap panel wpBotones with one menu level at a time. It starts with table buttons when
 * the NumeroMesas setting is positive, then shows the groups from GruposApplication, then the
 * products of the clicked group. The field menu records the level on screen so the back button can
 * step up. A product click is not handled here but passed on through the btnProducto event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para VistaGrupos.xaml
    /// </summary>
    public partial class VistaGrupos : UserControl
    {
        GruposApplication gruposApplication = new GruposApplication();
        List<Grupo> grupos = new List<Grupo>();
        List<ConsProductosFiltro> productos = new List<ConsProductosFiltro>();
        /// <summary>
        /// Colour table for group and table buttons: red comes from index count1, green from index
        /// count2 walking the other way, and blue is fixed at 60.
        /// </summary>
        byte[] valoresRgb = new byte[] { 255, 220, 200, 120, 100, 10, 5, 135, 90, 155, 80, 60, 70, 50, 40, 150, 25 };
        String menu = "";
        String nombreMesaSeleccionada = "";
        public event RoutedEventHandler btnProducto;
        public VistaGrupos()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CargarBotones();
        }

        private void CargarBotones()
        {
            // A positive count starts at the tables; zero or less goes straight to the groups,
            // freshly queried.
            int numeroMesas = SistemaVentasWPF.Properties.Settings.Default.NumeroMesas;
            if (numeroMesas > 0)
            {
                agregarBotonesMesas(numeroMesas);
                return;
            }
            grupos = gruposApplication.consGrupos();
            agregarBotonesGrupos();
        }

        private void agregarBotonesGrupos()
        {
            this.wpBotones.Children.Clear();
            menu = "Grupos";
            // count1 + count2 stays 16. The first button uses indices 0 and 16 and the second uses
            // 1 and 15. When count1 hits 16 and count2 hits 0 on the same button, the resets
            // before the step move them to 1 and 15. Later buttons therefore cycle every 16 and
            // never reuse indices 0 or 16.
            int count1 = 0, count2 = valoresRgb.Length - 1;
            foreach (Grupo g in grupos)
            {
                Button btn = new Button();
                // The group id travels in the button name, which btn_Click parses back.
                btn.Name = "btn_" + g.IdGrupo;
                btn.FontSize = 20;
                btn.FontWeight = FontWeights.Bold;
                btn.Width = 180;
                btn.Height = 100;
                btn.Content = g.Grupo1;
                btn.Style = (Style)Resources["btn"];
                btn.Background = new SolidColorBrush(Color.FromRgb(valoresRgb[count1], valoresRgb[count2], 60));

                btn.Click += btn_Click;
                this.wpBotones.Children.Add(btn);
                if (count1 == valoresRgb.Length - 1)
                {
                    count1 = 0;
                }
                if (count2 == 0)
                {
                    count2 = (valoresRgb.Length) - 1;
                }
                count1++;
                count2--;
            }
        }

        private void agregarBotonesMesas(int mesas)
        {
            this.wpBotones.Children.Clear();
            menu = "Mesas";
            int count1 = 0, count2 = valoresRgb.Length - 1;
            for (int i = 1; i <= mesas; i++)
            {
                Button btn = new Button();
                btn.Name = "btn_mesa" + i;
                btn.FontSize = 20;
                btn.FontWeight = FontWeights.Bold;
                btn.Width = 180;
                btn.Height = 100;
                btn.Content = "Mesa " + i;
                btn.Style = (Style)Resources["btn"];
                btn.Background = new SolidColorBrush(Color.FromRgb(valoresRgb[count1], valoresRgb[count2], 60));

                // Table buttons have their own handler, so their names never reach the id parsing
                // in btn_Click.
                btn.Click += btn_MesaClick;
                this.wpBotones.Children.Add(btn);
                if (count1 == valoresRgb.Length - 1)
                {
                    count1 = 0;
                }
                if (count2 == 0)
                {
                    count2 = (valoresRgb.Length) - 1;
                }
                count1++;
                count2--;
            }
        }

        private void agregarBotonesProductos()
        {
            this.wpBotones.Children.Clear();
            menu = "Productos";
            // Product buttons set no background, so their look comes from the btn style alone. The
            // name p_<IdProducto> identifies the product to btnProducto subscribers.
            foreach (ConsProductosFiltro p in productos)
            {
                Button btn = new Button();
                btn.Name = "p_" + p.IdProducto;
                btn.FontSize = 20;
                btn.FontWeight = FontWeights.Bold;
                btn.Width = 180;
                btn.Height = 100;
                btn.Content = p.Nombre;
                btn.Style = (Style)Resources["btn"];

                btn.Click += btnP_Click;
                this.wpBotones.Children.Add(btn);
            }
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // Skips the four characters of "btn_", so btn_12 gives group 12. That group's products
            // replace productos before the panel is rebuilt.
            int id = Convert.ToInt32(btn.Name.Substring(4));
            productos = gruposApplication.consProductosDeGrupo(id);
            agregarBotonesProductos();
        }

        private void btn_MesaClick(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // Keeps the table's button name (e.g. btn_mesa3) and reloads the groups each time.
            nombreMesaSeleccionada = btn.Name;
            grupos = gruposApplication.consGrupos();
            agregarBotonesGrupos();
        }

        private void btnP_Click(object sender, RoutedEventArgs e)
        {
            Button btnP = (Button)sender;
            // Forwards the original sender, so subscribers receive the product button itself.
            btnProducto(sender, e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Going back from products redraws the cached grupos without a new query. Going back
            // from groups goes through CargarBotones. At the table level the button does nothing.
            if (menu == "Productos")
            {
                agregarBotonesGrupos();
                return;
            }
            if (menu == "Grupos")
            {
                CargarBotones();
            }
        }
    }
}
