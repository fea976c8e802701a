using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.ViewModel.observables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal
{
    /// <summary>
    /// Lógica de interacción para FormularioCliente.xaml
    /// </summary>
    public partial class FormularioCliente : UserControl
    {
        //Globales
        notificacion nt;
        /// <summary>
        /// Although the control is named for a client, it binds a product form view model.
        /// </summary>
        vmFormularioProducto VmFormulario = new vmFormularioProducto();
        Auxiliares auxiliares = new Auxiliares();
        public FormularioCliente(int TipoOperacion, ProductoObs producto)
        {
            
            InitializeComponent();
            VmFormulario.Accion = TipoOperacion;
            // Operation type 2 turns Editar off. Every other value turns it on.
            VmFormulario.Editar = TipoOperacion == 2 ? false : true;
            VmFormulario.Producto = producto;
            this.DataContext = VmFormulario;

        }
        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
        }
        //EVENTO PARA VALIDAR TODO LOS TEXTBOX QUE SEAN SOLO NUMERO ENTERO
        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled is true when the helper rejects the key, which blocks non-integer
            // keystrokes.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }
        //EVENTO PARA VALIDAR TODO LOS TEXTBOX QUE SOLO PUEDEN TENER NUMERO Y DECIMAL
        private void txt_KeyDown_Numero_Decimal(object sender, KeyEventArgs e)
        {
            // Same blocking as above, but the decimal key is also allowed.
            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }

        private void txtCodigo_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        //METODOS
        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
