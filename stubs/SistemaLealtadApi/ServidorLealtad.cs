// Stand-in for the loyalty API (not reachable from here): keeps the accounts, businesses,
// customers and their points in memory, with the routes, request and reply shapes that the
// program's SistemaLealtadApi client uses. A token from usuario/login_check is required after.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace Stubs.SistemaLealtadApi
{
    public class Cuenta { public string correo { get; set; } public string pass { get; set; } public string perfil { get; set; } }

    public class Cliente
    {
        public int id { get; set; }
        public string Nombres { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string Correo { get; set; }
        public string Celular { get; set; }
        public string Pin { get; set; }
        public double PorcentajeRetorno { get; set; }
        public double Saldo { get; set; }
    }

    public class Negocio { public int id { get; set; } public string nombre { get; set; } }

    public sealed class ServidorLealtad : IAsyncDisposable
    {
        private readonly WebApplication app;
        private readonly ConcurrentDictionary<string, Cuenta> cuentas = new();
        private readonly ConcurrentDictionary<string, string> tokens = new();
        private readonly ConcurrentDictionary<int, Negocio> negocios = new();
        private readonly ConcurrentDictionary<int, Cliente> clientes = new();
        private int siguienteId;
        private readonly object candado = new();

        /// <summary>The base address, ending in "api/", as the client expects it.</summary>
        public string Url { get; private set; }

        private ServidorLealtad()
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            app = builder.Build();

            app.MapGet("/api/usuario/existe", (string correo) =>
                cuentas.ContainsKey(correo ?? "") ? Results.Ok(new { correo }) : Results.NotFound());
            app.MapPost("/api/usuario", (Cuenta cuenta) =>
            {
                if (string.IsNullOrEmpty(cuenta.correo) || !cuentas.TryAdd(cuenta.correo, cuenta)) return Results.BadRequest();
                int id = Interlocked.Increment(ref siguienteId);
                if (cuenta.perfil == "NEGOCIO") negocios[id] = new Negocio { id = id, nombre = cuenta.correo };
                return Results.Ok(new { id, cuenta.correo, cuenta.perfil });
            });
            app.MapPost("/api/usuario/login_check", (Cuenta datos) =>
            {
                if (!cuentas.TryGetValue(datos.correo ?? "", out var cuenta) || cuenta.pass != datos.pass) return Results.Unauthorized();
                string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                tokens[token] = cuenta.correo;
                return Results.Ok(new { token });
            });
            app.MapPost("/api/cliente", (HttpRequest peticion, Cliente cliente) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                if (string.IsNullOrEmpty(cliente.Celular) || clientes.Values.Any(c => c.Celular == cliente.Celular)) return Results.BadRequest();
                cliente.id = Interlocked.Increment(ref siguienteId);
                cliente.Pin = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(cliente.Pin ?? ""))).ToLowerInvariant();
                cliente.Saldo = 0;
                clientes[cliente.id] = cliente;
                return Results.Ok(cliente);
            });
            app.MapGet("/api/cliente/celular", (HttpRequest peticion, string celular) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                var cliente = clientes.Values.FirstOrDefault(c => c.Celular == celular);
                return cliente == null ? Results.NotFound() : Results.Ok(cliente);
            });
            app.MapPost("/api/transaccion", (HttpRequest peticion, int idCliente, string Monto, string Operacion, int IdNegocio) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                if (!clientes.TryGetValue(idCliente, out var cliente)) return Results.NotFound();
                double monto = double.Parse(Monto, CultureInfo.InvariantCulture);
                lock (candado)
                {
                    double anterior = cliente.Saldo, acumulados = 0;
                    if (Operacion == "sum")
                    {
                        // Points earned are the customer's return percentage of the purchase.
                        acumulados = Math.Round(monto * cliente.PorcentajeRetorno / 100, 2);
                        cliente.Saldo += acumulados;
                    }
                    else if (Operacion == "res" && monto <= cliente.Saldo)
                    {
                        cliente.Saldo -= monto;
                    }
                    else
                    {
                        return Results.BadRequest();
                    }
                    return Results.Ok(new
                    {
                        id = Interlocked.Increment(ref siguienteId),
                        TotalConsumo = monto.ToString(CultureInfo.InvariantCulture),
                        SaldoAnterior = anterior.ToString(CultureInfo.InvariantCulture),
                        SaldoNuevo = cliente.Saldo.ToString(CultureInfo.InvariantCulture),
                        PuntosAcumulados = acumulados.ToString(CultureInfo.InvariantCulture),
                        createdAt = DateTime.Now,
                        IdNegocio
                    });
                }
            });
            app.MapGet("/api/negocio/nombre", (HttpRequest peticion, string nombre) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                var negocio = negocios.Values.FirstOrDefault(n => n.nombre == nombre);
                return negocio == null ? Results.NotFound() : Results.Ok(negocio);
            });
        }

        private bool Autorizado(HttpRequest peticion)
        {
            string cabecera = peticion.Headers.Authorization.ToString();
            return cabecera.StartsWith("Bearer ") && tokens.ContainsKey(cabecera.Substring(7));
        }

        public static async Task<ServidorLealtad> Iniciar()
        {
            var servidor = new ServidorLealtad();
            await servidor.app.StartAsync();
            servidor.Url = servidor.app.Urls.First() + "/api/";
            return servidor;
        }

        public ValueTask DisposeAsync() => app.DisposeAsync();
    }
}
