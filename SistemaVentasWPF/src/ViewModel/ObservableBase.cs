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

        private bool _formularioOk;
        private string _mensajeError;

        public bool formularioOk
        {
            get { return _formularioOk; }
            set { _formularioOk = value; OnPropertyChanged("formularioOk"); }
        }
        public string mensajeError
        {
            get { return _mensajeError; }
            set { _mensajeError = value; OnPropertyChanged("mensajeError"); }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
