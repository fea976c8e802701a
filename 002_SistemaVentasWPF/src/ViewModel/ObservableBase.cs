using System.ComponentModel;

namespace SistemaVentasWPF.ViewModel
{
    /// <summary>
    /// Base of every view model: change notification for the bindings, and the outcome of the last
    /// form validation (formularioOk, with the first failing message in mensajeError).
    /// </summary>
    public abstract class ObservableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool formularioOk { get; set; }
        public string mensajeError { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
