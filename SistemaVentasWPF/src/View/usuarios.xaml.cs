/*
 * A WPF control for managing users: it lists them in a grid, filters them by search text, and
 * creates or edits them through a form bound to one shared vmUsuario instance. Editing or toggling
 * loads a user from UsuarioApplication into that view model. Saving inserts when IdUsuario is
 * empty and updates otherwise. It then reloads the grid and clears the form through CargarDatos,
 * and reports each result in a notificacion window kept in nt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.View.Modal;
namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para Usuarios.xaml
    /// </summary>
    public partial class Usuarios : UserControl
    {
        notificacion nt;
        public Usuarios()
        {
            InitializeComponent();
            // Field initializers have already run here, so dtUsuario exists before CargarDatos
            // resets it and before it becomes the form's DataContext.
            CargarDatos();
            this.gFormulario.DataContext = dtUsuario;
            lstPerfiles.Add("Administrador");
            lstPerfiles.Add("Vendedor");
            lstPerfiles.Add("Supervisor");
            cmbPerfiles.ItemsSource = lstPerfiles;
        }

        UsuarioApplication usuarioApplication = new UsuarioApplication();

        List<string> lstPerfiles =new List<string>();

        vmUsuario dtUsuario = new vmUsuario();

        ObservableCollection<Usuario> usuarios = new ObservableCollection<Usuario>();

        void CargarDatos()
        {
         // Replaces the grid source with a fresh query. Clearing IdUsuario marks the form as a new
         // user for the next save.
         usuarios  = new ObservableCollection<Usuario>( usuarioApplication.mostrarUsuarios());
            dtgUsuarios.ItemsSource = usuarios;
            dtUsuario.Usuario1 = "";
            dtUsuario.NomUsuario = "";
            dtUsuario.IdUsuario = "";
            dtUsuario.Activo = "";
            dtUsuario.Contrasena = "";
            dtUsuario.Perfil = null;
        }

     
        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter must hold a boxed int user id, or this cast throws.
            int id = (int)((Button)sender).CommandParameter;
            btnnuevoUsuario.IsChecked = true;
           Usuario user= usuarioApplication.getUsuario(id);
            dtUsuario.IdUsuario =user.IdUsuario.ToString();
            dtUsuario.Usuario1=user.Usuario1;
            dtUsuario.NomUsuario = user.NomUsuario;
            dtUsuario.Activo = user.Activo;
            dtUsuario.Perfil = user.Perfil;
            // The stored password is not copied into the form; it receives this fixed text
            // instead.
            dtUsuario.Contrasena = "contrasena";
         
        }

      
     

        private void btnnuevoUsuario_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnnuevoUsuario_Checked(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnnuevoUsuario_Unchecked(object sender, RoutedEventArgs e)
        {
           
        }

        private void NuevoUsuario_Click(object sender, RoutedEventArgs e)
        {
            // Saving goes ahead only when the view model reports no validation message and
            // NomUsuario is filled.
            if(string.IsNullOrEmpty(dtUsuario.mensajeError) && !string.IsNullOrEmpty(dtUsuario.NomUsuario))
            {
                try
                {
                    // An empty IdUsuario, as left by CargarDatos, means insert; an id loaded by
                    // edit or toggle means update.
                    if(string.IsNullOrEmpty( dtUsuario.IdUsuario)==true)
                    { 
                    usuarioApplication.nuevoUsuario(dtUsuario);
                   
                   }
                    else
                    {
                        usuarioApplication.actualizarUsuario(dtUsuario);
                       
                    }
                    nt = new notificacion("Guardado", "Usuario " + dtUsuario.Usuario1 + " se actualizó correctamente", "correcto");
                    nt.Show();
                    // Reloading also clears the form, so the next save is an insert unless a row
                    // is edited again.
                    CargarDatos();
                }
                catch (Exception ex)
                {
                    nt = new notificacion("Error", ex.Message, "error");
                    nt.Show();
                }
                
            }else
            {
                nt = new notificacion("Aviso", "Llena los campos necesario", "info");
                nt.Show();
            }
            
        }

        private void txtBuscar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = txtBuscar.Text;
           
           // Each keystroke fetches the full list again and keeps the rows whose Usuario1 or
           // NomUsuario contains the text, ignoring case: "ana" matches "Ana". Empty text keeps
           // every row. The usuarios field is not replaced here.
           dtgUsuarios.ItemsSource = new ObservableCollection<Usuario>(usuarioApplication.mostrarUsuarios().FindAll(d => d.Usuario1.ToLower().Contains(txt.ToLower()) ||d.NomUsuario.ToLower().Contains(txt.ToLower())));
        }

        private void btnDes_activar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            int id = (int)((Button)sender).CommandParameter;
            Usuario user= usuarioApplication.getUsuario(id);
            dtUsuario.IdUsuario =user.IdUsuario.ToString();
            dtUsuario.Usuario1=user.Usuario1;
            dtUsuario.NomUsuario = user.NomUsuario;
            // "SI" becomes "NO"; any other value, null included, becomes "SI".
            dtUsuario.Activo = user.Activo=="SI"?"NO":"SI";
            dtUsuario.Perfil = user.Perfil;
            dtUsuario.Contrasena = "contrasena";
            usuarioApplication.actualizarUsuario(dtUsuario);
            nt = new notificacion("Guardado", "Usuario " + dtUsuario.Usuario1 + " se actualizó correctamente", "correcto");
            nt.Show();
            CargarDatos();
               
            }
            catch 
            {
                // Any failure, whether in the cast, the lookup or the update, ends here with one
                // generic message.
                nt = new notificacion("Error", "Ocurrió un error", "error");
                nt.Show();
            }
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor in the search box once the grid loads.
            txtBuscar.Focus();
        }
    }
}
