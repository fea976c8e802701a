/*
 * A window that lists recipes in a grid, filters them by search text, and edits them through a
 * form bound to a view model. The `recetas` list holds the last load from `RecetasApplication`.
 * The grid shows either that list or a filtered subset of it. Edit fills the view model from a
 * stored recipe, and save reads the view model back into a new `Receta`. After a save or delete,
 * `cargarDatos` reloads the list. Detail view and the form are shown by checking toggle controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.ViewModel.observables;
using SistemaVentasWPF.cNegocio.SistemaVentas.helpers;
using System.Linq.Expressions;
using SistemaVentasWPF.View.Modal;




namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Recetas.xaml
    /// </summary>
    public partial class Recetas : Window
    {
       

        /// <summary>
        /// One field is reused for every message; each message gets a new `notificacion` instance
        /// that replaces the previous reference.
        /// </summary>
        private notificacion notificacion;
        private RecetasApplication recetasApplication = new RecetasApplication();
        /// <summary>
        /// The search filter always runs over this full list rather than over the grid's current
        /// source, so deleting the search text brings back every recipe.
        /// </summary>
        private List<Receta> recetas = new List<Receta>();
        Auxiliares auxiliares = new Auxiliares();

        /// <summary>
        /// This view model is the window's DataContext. `btnEditar_Click` writes into it and
        /// `btnGuardar_Click` reads from it.
        /// </summary>
        private vmFormularioReceta _vmFormularioReceta = new vmFormularioReceta();

       
        public Recetas()
        {
            InitializeComponent();
           
            cargarDatos();
            dtg.ItemsSource = recetas;
            this.DataContext = _vmFormularioReceta;

        }

        /// <summary>
        /// Replaces the list reference and rebinds the grid. The search text is not reapplied, so
        /// after a reload the grid shows every recipe until `txtBuscar` changes again.
        /// </summary>
        void cargarDatos() {
            recetas = recetasApplication.getRecetas();
            dtg.ItemsSource = recetas;

        }
    

        private void txt_KeyDown_numeros(object sender, KeyEventArgs e)
        {
            // Setting `Handled` to true stops the key from reaching the text box; the helper
            // decides which keys count as numeric.
            e.Handled = auxiliares.Evento_permitirSoloNumeros(e.Key);
        }
        private void txt_KeyDown_numeros_decimal(object sender, KeyEventArgs e)
        {
            e.Handled = auxiliares.Evento_permitirSoloNumerosConDecimal(e.Key);
        }

        /// <summary>
        /// Opens the floating panel and fills it with the detail control for the recipe whose
        /// product code is carried by the clicked button.
        /// </summary>
        private void btnMostrar_Click(object sender, RoutedEventArgs e)
        {
            btnformFlotante.IsChecked = true;
            var button = sender as Button;

            // Here `CommandParameter` is read as a string product code, while the delete handler
            // reads an int recipe id.
            string codigo = (string)button.CommandParameter;
            Receta receta = recetasApplication.getRecetaPorIdProducto(codigo);
            cFormulario.Content = new SistemaVentasWPF.View.Modal.DetalleRecetas(receta.IdReceta,receta.IdProducto);
        }

        private void btnAgregarProducto_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            // Copies the stored recipe into the form, including `idReceta`. A nonzero `idReceta`
            // makes the next save take the update branch. Checking `btnnuevareceta` then shows the
            // form.
            System.Windows.Controls.Button button = (System.Windows.Controls.Button)sender;
            string codigo = (string)button.CommandParameter;
            Receta receta = recetasApplication.getRecetaPorIdProducto(codigo);
            _vmFormularioReceta.idReceta = receta.IdReceta;
            _vmFormularioReceta.codigo = receta.IdProducto;
            _vmFormularioReceta.nombre = receta.Nombre;
            _vmFormularioReceta.precio = receta.Precio;
            _vmFormularioReceta.descripcion = receta.Descripcion;
            btnnuevareceta.IsChecked = true;
        }

        private void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the view model reports the form invalid, nothing is saved and its
                // `mensajeError` is shown as an info notification.
                if (_vmFormularioReceta.formularioOk)
                {
                    Receta receta = new Receta();
                    receta.IdReceta = _vmFormularioReceta.idReceta;
                    receta.IdProducto = _vmFormularioReceta.codigo;
                    receta.Precio = _vmFormularioReceta.precio;
                    receta.Nombre = _vmFormularioReceta.nombre;
                    receta.Descripcion = _vmFormularioReceta.descripcion;

                    // An id of 0 means the form was not filled from a stored recipe, so a new one
                    // is inserted. For example, after editing recipe 7 the id is 7 and the save
                    // updates that recipe.
                    if (_vmFormularioReceta.idReceta == 0) {
                        recetasApplication.nuevaReceta(receta);
                        notificacion = new notificacion("listo", "Receta " + _vmFormularioReceta.nombre + " se registró correctamente", "correcto");
                    }
                    else {
                        recetasApplication.actualizarReceta(receta);
                        notificacion = new notificacion("listo", "Receta " + _vmFormularioReceta.nombre + " se actualizó correctamente", "correcto");
                    }
                    notificacion.Show();
                    cargarDatos();
                }
                else
                {
                    notificacion = new notificacion("Error", _vmFormularioReceta.mensajeError, "info");
                    notificacion.Show();
                }
            }
            catch (Exception er)
            {
                notificacion = new notificacion("Error", er.Message, "error");
                notificacion.Show();
            }
        }

        /// <summary>
        /// Only unchecks the floating-panel toggle; the window stays open.
        /// </summary>
        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            btnformFlotante.IsChecked = false;
        }

        private void btnEliminar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.Button button = (System.Windows.Controls.Button)sender;
                // The cast is inside the try, so a parameter that is not a boxed int shows as an
                // error notification instead of escaping the handler.
                int idReceta = (int)button.CommandParameter;
                recetasApplication.EliminarReceta(idReceta);
                notificacion = new notificacion("listo", "Receta se elimínó correctamente", "correcto");
                notificacion.Show();
                cargarDatos();
            }
            catch (Exception er)
            {
                notificacion = new notificacion("Error", er.Message, "error");
                notificacion.Show();
            }
        }

        private void txtBuscar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var texto = txtBuscar.Text;
            // The name match ignores case, so "pan" finds "Pan dulce". The product code match
            // compares the text as typed.
            dtg.ItemsSource = recetas.FindAll(d => d.Nombre.ToLower().Contains(texto.ToLower()) || d.IdProducto.ToString().Contains(texto));
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless window be dragged while the left button is held on the grid.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void btnCerrarForm_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
