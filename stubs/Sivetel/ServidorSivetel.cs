// Stand-in for the Sivetel top-up and bill-payment service (not reachable from here): one account
// with its balances and a catalogue that the test gives it. A transaction is reserved, then
// processed against the balance. Multipart form in, {status, error, message, data} out, every
// value as text, as the program's SivetelServices client reads it.
using System.Collections.Concurrent;
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace Stubs.Sivetel
{
    /// <summary>A catalogue entry: a top-up (nombre is the carrier) or a bill service.</summary>
    public class Articulo
    {
        public string nombre { get; set; }
        public string codigo { get; set; }
        public string descripcion { get; set; }
        public string monto { get; set; }
    }

    public sealed class ServidorSivetel : IAsyncDisposable
    {
        private readonly WebApplication app;
        private readonly string cuenta, usuario, password;
        private readonly List<Articulo> productos, servicios;
        private readonly ConcurrentDictionary<string, (Articulo articulo, double monto, string referencia, bool recarga)> reservas = new();
        private readonly object candado = new();
        private int folio;

        public double TiempoAire { get; private set; }
        public double PagoServicios { get; private set; }
        public string Url { get; private set; }

        private ServidorSivetel(string cuenta, string usuario, string password, double tiempoAire, double pagoServicios, List<Articulo> productos, List<Articulo> servicios)
        {
            this.cuenta = cuenta; this.usuario = usuario; this.password = password;
            TiempoAire = tiempoAire; PagoServicios = pagoServicios;
            this.productos = productos; this.servicios = servicios;

            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            app = builder.Build();
            app.MapPost("/ApiWS/{operacion}", async (string operacion, HttpRequest peticion) => Results.Json(Atender(operacion, await peticion.ReadFormAsync())));
        }

        private static object Respuesta(bool status, int error, string message, object data = null) => new { status, error, message, data };

        private object Atender(string operacion, IFormCollection form)
        {
            if (form["cuenta"] != cuenta || form["usuario"] != usuario || form["password"] != password)
            {
                return Respuesta(false, 401, "Credenciales incorrectas");
            }
            lock (candado)
            {
                switch (operacion)
                {
                    case "consultarSaldos":
                        return Respuesta(true, 0, "Saldos", new { tiempoaire = Texto(TiempoAire), pagoservicios = Texto(PagoServicios), sms = "0" });
                    case "obtenerProductos":
                        return Respuesta(true, 0, "Productos", productos);
                    case "obtenerServicios":
                        return Respuesta(true, 0, "Servicios", servicios);
                    case "reservarTransaccion":
                        return Reservar(form);
                    case "procesarTransaccion":
                        return Procesar(form["requestid"]);
                    default:
                        return Respuesta(false, 404, "Operación desconocida");
                }
            }
        }

        private object Reservar(IFormCollection form)
        {
            bool recarga = !string.IsNullOrEmpty(form["numero"]);
            var articulo = (recarga ? productos : servicios).FirstOrDefault(a => a.codigo == form["producto"]);
            if (articulo == null)
            {
                return Respuesta(false, 2, "Producto no disponible");
            }
            double monto = recarga ? double.Parse(articulo.monto, CultureInfo.InvariantCulture) : double.Parse(form["monto"], CultureInfo.InvariantCulture);
            if (monto <= 0 || monto > (recarga ? TiempoAire : PagoServicios))
            {
                return Respuesta(false, 3, "Saldo insuficiente");
            }
            string requestid = Guid.NewGuid().ToString("N");
            reservas[requestid] = (articulo, monto, recarga ? form["numero"].ToString() : form["referencia"].ToString(), recarga);
            return Respuesta(true, 0, "Transacción reservada", new { requestid });
        }

        private object Procesar(string requestid)
        {
            if (!reservas.TryRemove(requestid ?? "", out var reserva))
            {
                return Respuesta(false, 4, "Transacción no reservada");
            }
            double saldo = reserva.recarga ? TiempoAire -= reserva.monto : PagoServicios -= reserva.monto;
            return Respuesta(true, 0, "Transacción exitosa", new
            {
                requestid,
                fecha = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                referencia = reserva.referencia,
                folio = (++folio).ToString(),
                monto = Texto(reserva.monto),
                cargo = Texto(reserva.monto),
                abono = "0",
                producto = reserva.articulo.codigo,
                saldofinal = Texto(saldo)
            });
        }

        private static string Texto(double valor) => valor.ToString(CultureInfo.InvariantCulture);

        public static async Task<ServidorSivetel> Iniciar(string cuenta, string usuario, string password, double tiempoAire, double pagoServicios, List<Articulo> productos, List<Articulo> servicios)
        {
            var servidor = new ServidorSivetel(cuenta, usuario, password, tiempoAire, pagoServicios, productos, servicios);
            await servidor.app.StartAsync();
            servidor.Url = servidor.app.Urls.First() + "/ApiWS/";
            return servidor;
        }

        public ValueTask DisposeAsync() => app.DisposeAsync();
    }
}
