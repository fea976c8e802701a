/*
 * Plain data for one side-menu entry: a title, an icon name and the user control it opens, with no
 * change notification.
 */
using System.Reflection.Emit;
using System.Windows.Controls;

namespace SistemaVentasWPF.ViewModel
{
    public class MenuLateralPrincipal
    {
        public string titulo { get; set; }
        public string icono { get; set; }
        public UserControl Pantalla { get; set; }

    }
}
