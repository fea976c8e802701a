/*
 * Registers a payment in a window bound to a vmFormularioPago view model. It is either editable,
 * or prefilled by the second constructor with an amount, quantity and concept for an import and
 * ticket. On load it makes sure a cash register is open, asking for the opening cash. If the user
 * declines, the window closes itself.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Properties;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal;

public partial class FormularioPago : Window
{
    Auxiliares auxiliares = new();
    private CajasApplication cajasApplication = new();
    /// <summary>
    /// Set only by the second constructor; with the parameterless one both stay 0, and those zeros
    /// go to RegistrarPago.
    /// </summary>
    private readonly long idImporte;
    private readonly long IdTicket;
    private ViewModel.Modal.vmFormularioPago vmFormularioPago = new();

    public FormularioPago()
    {
        InitializeComponent();
        DataContext = vmFormularioPago;
        vmFormularioPago.ConsularDatos();
        vmFormularioPago.EsEditable = true;
        vmFormularioPago.EsVisible = Visibility.Hidden;

    }

    public FormularioPago(double montoPagar, int idConcepto, decimal cantidad, long id, long idTicket)
    {
        InitializeComponent();
        DataContext = vmFormularioPago;
        vmFormularioPago.EsVisible = Visibility.Visible;
        vmFormularioPago.EsEditable = false;
        vmFormularioPago.Monto = montoPagar;
        vmFormularioPago.Cantidad = (double)cantidad;
        vmFormularioPago.ConsularDatos();
        // ConceptosGastoList is filled by ConsularDatos, so the lookup must come after it; no
        // match leaves ConceptoGasto null.
        vmFormularioPago.ConceptoGasto = vmFormularioPago.ConceptosGastoList.Where(d => d.IdConcepto == idConcepto).FirstOrDefault();
        idImporte = id;
        IdTicket=idTicket;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // An exception from RegistrarPago is not caught here, so Close is skipped and the window
        // stays open.
        vmFormularioPago.RegistrarPago(idImporte,IdTicket);
        Close();
    }

    private void TextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            // Setting DialogResult closes a window shown with ShowDialog; the key still goes
            // through the numeric filter.
            DialogResult = false;
        }
        e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
    }

    private void cmbConceptos_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // An idCaja of 0 means no register is open. The new register's id is saved in the
        // settings, so later windows skip this prompt.
        if (Settings.Default.idCaja == 0)
        {

            IngresoEfectivo ingresoEfectivo = new (1);
            ingresoEfectivo.ShowDialog();
            if (ingresoEfectivo.DialogResult.Value)
            {
                IsEnabled = true;
                Settings.Default.idCaja = (int)cajasApplication.abrirCaja(Settings.Default.IdUsuario,double.Parse(ingresoEfectivo.txtEfectivo.Text)).IdCaja;
                Settings.Default.Save();
            }
            else
            {
                IsEnabled = false;
                    
                this.Close();
            }
        }
        else
        {
            IsEnabled = true;
        }
    }

    private void btnNuevoConcepto_Click(object sender, RoutedEventArgs e)
    {
        ModalGenerico modal = new ("Nombre del concepto de gasto", true, "Nuevo concepto", 400, 150, "");
        if (modal.ShowDialog().Value)
        {
            vmFormularioPago.NuevoConcepto(modal._ValorString);
            // Reloaded so the concepts list includes the new one.
            vmFormularioPago.ConsularDatos();
        }
    }
}
