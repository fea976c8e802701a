/*
 * Edits a discount in a user control bound to a vmFormularioDescuento view model, which holds the
 * data and does the group lookups, validation and saving. Either constructor fills the type combo
 * from a fixed list. It then runs cargarDatos to load groups or products and set default dates and
 * hours, and makes the view model the DataContext. Saving only dispatches to the view model's
 * group or single registration and reports problems as notifications. Both hour boxes share one
 * TextChanged handler that masks input as HH:mm.
 */
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SistemaVentasWPF.View.Modal;

public partial class FormularioDescuentos : UserControl
{
    private Auxiliares auxiliares = new();
    ProductosApplication productosApplication = new();
    DescuentosApplication descuentosApplication = new();
    notificacion notificacion;
    /// <summary>
    /// Fixed choices for cmbTipos, each pairing a Nombre with an integer valor from 1 to 4.
    /// </summary>
    List<TiposDescuento> tipoDescuentos = new List<TiposDescuento>() {
        new TiposDescuento(){ valor = 1, Nombre ="Monto"},
        new TiposDescuento(){ valor = 2, Nombre ="Monto por Piezas"},
        new TiposDescuento(){ valor = 3, Nombre ="Porcentaje por piezas"},
        new TiposDescuento(){ valor = 4, Nombre =  "Porcentaje"} };

    ViewModel.vmFormularioDescuento vmFormularioDescuento = new();

    public FormularioDescuentos(bool usarGrupos = false)
    {
        InitializeComponent();
        // UsaGrupos is set before cargarDatos, because that method reads it to choose between
        // loading groups and loading products.
        vmFormularioDescuento.UsaGrupos = usarGrupos;
        cargarDatos();
        cmbTipos.ItemsSource = tipoDescuentos;
        DataContext = vmFormularioDescuento;
    }

    public FormularioDescuentos(ViewModel.vmFormularioDescuento vmFormulario)
    {
        InitializeComponent();
        cargarDatos();
        cmbTipos.ItemsSource = tipoDescuentos;
        // cargarDatos ran on the field's initial view model, so the dates and the 08:00 and 23:00
        // hours it set stay on that instance, and the passed view model keeps its own values.
        vmFormularioDescuento = vmFormulario;
        // cargarDatos read the default view model, so a discount by groups loads them here.
        if (vmFormularioDescuento.UsaGrupos)
        {
            vmFormularioDescuento.ConsultarGrupos();
        }
        DataContext = vmFormularioDescuento;

    }

    /// <summary>
    /// Fills the product combo only when groups are not used. It then sets a one-day window
    /// starting now, e.g. opened at 10:30 on day D the range is D 10:30 to D+1 10:30, with hours
    /// 08:00 to 23:00.
    /// </summary>
    private void cargarDatos()
    {
        if (vmFormularioDescuento.UsaGrupos)
        {
            vmFormularioDescuento.ConsultarGrupos();
        }
        else
        {
            cmbProductos.ItemsSource = productosApplication.MostrarProductosRecetas();
        }
        vmFormularioDescuento.fechaInicio = DateTime.Now;
        vmFormularioDescuento.fechaFin = DateTime.Now.AddDays(1);
        vmFormularioDescuento.horaInicio = "08:00";
        vmFormularioDescuento.horaFin = "23:00";

    }

    private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
    {
        e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
    }

    private void txt_KeyDown_numeros_decimal(object sender, KeyEventArgs e)
    {
        e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
    }

    private void btnGuardar_Click(object sender, RoutedEventArgs e)
    {
        try
        {

            // Nothing is saved while formularioOk is false; the view model's mensajeError is shown
            // instead. The form is neither cleared nor closed after a save.
            if (vmFormularioDescuento.formularioOk)
            {
                if (vmFormularioDescuento.UsaGrupos)
                {
                    vmFormularioDescuento.RegistrarDescuentoGrupo();
                }
                else
                {
                    vmFormularioDescuento.RegistrarDescuento();
                }
                
            }
            else
            {
                notificacion = new notificacion("Advertencia", vmFormularioDescuento.mensajeError, "info");
                notificacion.Show();
            }

        }
        catch (Exception ex)
        {
            notificacion = new notificacion("Error", ex.Message, "error");
            notificacion.Show();
        }




    }

    private void cmbProductos_GotFocus(object sender, RoutedEventArgs e)
    {
        cmbProductos.IsDropDownOpen = true;

    }

    /// <summary>
    /// Masks an hour box as HH:mm from at most its first five characters. The result goes to
    /// txthoraFin or txthoraInicio, chosen by whether the sender's name contains Fin or Inicio; a
    /// box named with neither is left as typed.
    /// </summary>
    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        TextBox textBox = (TextBox)sender;
        string cadena = textBox.Text;
        if (cadena.Length > 5)
        {
            cadena = cadena.Substring(0, 5);
        }

        string minutos;
        if (textBox.Name.Contains("Fin"))
        {
            int horas = 0;
            // At two characters, a number over 23 becomes 00 and a colon is appended, e.g. 25
            // gives 00: and 14 gives 14:. Text that does not parse, such as 1:, has its colon
            // removed.
            if (cadena.Length == 2)
            {
                bool esHoras = int.TryParse(cadena, out horas);
                if (horas > 23)
                    cadena = "00";
                if (esHoras)
                    txthoraFin.Text = cadena + ":";
                else
                    txthoraFin.Text = cadena.Replace(":", "");


            }
            else if (cadena.Length == 5)
            {
                // Minutes are characters 3 and 4, parsed into the reused horas. Over 59 clamps to
                // 59, e.g. 14:75 becomes 14:59, and a sixth character is dropped, so 12:345 is
                // rewritten as 12:34.
                minutos = cadena.Substring(3, 2);
                bool esMinutos = int.TryParse(minutos, out horas);
                if (horas > 59)
                    minutos = "59";
                if (esMinutos)
                    txthoraFin.Text = cadena.Substring(0, 3) + minutos;
            }

            txthoraFin.Select(txthoraFin.Text.Length, 0);
        }
        else
        if (textBox.Name.Contains("Inicio"))
        {
            int horas = 0;
            if (cadena.Length == 2)
            {
                bool esHoras = int.TryParse(cadena, out horas);
                if (horas > 23)
                    cadena = "00";
                if (esHoras)
                    txthoraInicio.Text = cadena + ":";
                else
                    txthoraInicio.Text = cadena.Replace(":", "");


            }
            else if (cadena.Length == 5)
            {
                minutos = cadena.Substring(3, 2);
                bool esMinutos = int.TryParse(minutos, out horas);
                if (horas > 59)
                    minutos = "59";
                if (esMinutos)
                    txthoraInicio.Text = cadena.Substring(0, 3) + minutos;
            }
            txthoraInicio.Select(txthoraInicio.Text.Length, 0);
        }



    }
}

public class TiposDescuento
{
    public int valor { get; set; }
    public string Nombre { get; set; }
}
