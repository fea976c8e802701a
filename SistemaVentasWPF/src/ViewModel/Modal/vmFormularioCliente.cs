/*
 * An observable view model for the client form that adds no members of its own to ObservableBase.
 */
namespace SistemaVentasWPF.ViewModel.Modal
{
    public class vmFormularioCliente:ObservableBase
    {
      
    }
}
