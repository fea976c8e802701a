using System.Windows;

namespace SistemaVentasWPF
{
    /// <summary>
    /// The program: it opens the Login window, which loads the theme and signs the user in.
    /// </summary>
    public partial class App : Application
    {
    }
}
