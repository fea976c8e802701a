/*
 * Login request and reply models. LoginResponse carries an integer success code, a message and an
 * optional Data holding email and token. Response<T> is the same envelope for any payload type.
 */
namespace SistemaVentasWPF.cNegocio.Modelos.objSyncSistemaVentas
{
    public class LoginModel
    {
        public string correo { get; set; }
        public string pass { get; set; }
    }

    public class LoginResponse
    {
        public int exito { get; set; }
        public string mensaje { get; set; }
        public Data? data { get; set; }
    }

    public class Data
    {
        public string correo { get; set; }
        public string token { get; set; }
    }


    public class Response<T>
    {
        public int exito { get; set; }
        public string mensaje { get; set; }
        public T data { get; set; }
    }
}
