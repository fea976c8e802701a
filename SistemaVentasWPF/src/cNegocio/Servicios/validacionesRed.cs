using System.Net;
using System.Net.NetworkInformation;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public class validacionesRed
    {
        public bool validarConexionInternet()
        {
            // Evalua la conexion a internet
            NetworkInterface.GetIsNetworkAvailable();

            // Intenta conectarse a google para ver si realmente tiene internet
            var request = WebRequest.Create("https://www.google.com/");
            // Any exception from the request, such as a name lookup failure or a timeout, is
            // treated as having no internet connection.
            try
            {
                var response = request.GetResponse();
                return true;
            }
            // en catso que no, retona un false
            catch
            {
                return false;
            }
        }
    }
}
