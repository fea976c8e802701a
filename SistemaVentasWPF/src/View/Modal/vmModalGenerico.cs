/*
 * Holds the state ModalGenerico binds to: the message, the three possible input values, and the
 * visibility of each input and of the form. Each setter stores the value and raises a change
 * notice with the property's name, so bound controls refresh.
 */
using System.Windows;

using SistemaVentasWPF.ViewModel;

namespace SistemaVentasWPF.View.Modal
{
    public class vmModalGenerico : ObservableBase
    {
        private string _texto;
        private int _numeroInput;
        private bool _usa_input;
        private int _valorInt;
        private decimal _valorDecimal;
        /// <summary>
        /// Starts null until a string constructor or a binding sets it.
        /// </summary>
        private string _valorString;
        /// <summary>
        /// The Visibility fields start at Visible, the enum's zero value, until a constructor
        /// changes them.
        /// </summary>
        private Visibility _MostrarInputInt;
        private Visibility _MostrarInputDecimal;
        private Visibility _MostrarInputString;
        private Visibility _MostrarForm;

        public string Texto
        {
            get { return _texto; }
            // The name passed to OnPropertyChanged must match the property name exactly, or
            // bindings to it will not refresh.
            set { _texto = value; OnPropertyChanged("Texto"); }
        }

        public int NumeroInput
        {
            get { return _numeroInput; }
            set { _numeroInput = value; OnPropertyChanged("NumeroInput"); }
        }

        public bool Usa_input
        {
            get { return _usa_input; }
            set { _usa_input = value; OnPropertyChanged("Usa_input"); }
        }

        /// <summary>
        /// Defaults to 0, which lets ModalGenerico accept the dialog even when only another input
        /// is shown.
        /// </summary>
        public int ValorInt
        {
            get { return _valorInt; }
            set { _valorInt = value; OnPropertyChanged("ValorInt"); }
        }

        public string ValorString
        {
            get { return _valorString; }
            set { _valorString = value; OnPropertyChanged("ValorString"); }
        }

        public decimal ValorDecimal
        {
            get { return _valorDecimal; }
            set { _valorDecimal = value; OnPropertyChanged("ValorDecimal"); }
        }

        public Visibility MostrarInputInt
        {
            get { return _MostrarInputInt; }
            set { _MostrarInputInt = value; OnPropertyChanged("MostrarInputInt"); }
        }

        public Visibility MostrarInputDecimal
        {
            get { return _MostrarInputDecimal; }
            set { _MostrarInputDecimal = value; OnPropertyChanged("MostrarInputDecimal"); }
        }

        public Visibility MostrarInputString
        {
            get { return _MostrarInputString; }
            set { _MostrarInputString = value; OnPropertyChanged("MostrarInputString"); }
        }

        public Visibility MostrarForm
        {
            get { return _MostrarForm; }
            set { _MostrarForm = value; OnPropertyChanged("MostrarForm"); }
        }

    }
}
