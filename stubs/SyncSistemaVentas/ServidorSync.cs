// Stand-in for the sync API (not reachable from here): keeps in memory what the program's
// SincronizacionSyncSistemaVentas client pushes (recipes, recipe lines, expiry lots and alerts),
// keyed by business, and issues the token from usuario/loginPOS that the other routes require.
// Replies are {exito, mensaje, data}.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace Stubs.SyncSistemaVentas
{
    public sealed class ServidorSync : IAsyncDisposable
    {
        private readonly WebApplication app;
        private readonly ConcurrentDictionary<string, bool> tokens = new();
        // One store per route: key "IdNegocio/clave" → the record as it was pushed.
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, JsonElement>> datos = new();
        private long siguienteId;

        public string Url { get; private set; }

        private ServidorSync()
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            app = builder.Build();

            app.MapPost("/usuario/loginPOS", (JsonElement login) =>
            {
                if (string.IsNullOrEmpty(Texto(login, "correo")) || string.IsNullOrEmpty(Texto(login, "pass")))
                    return Results.Ok(new { exito = 0, mensaje = "Usuario o contraseña incorrectos" });
                string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                tokens[token] = true;
                return Results.Ok(new { exito = 1, mensaje = "", data = new { correo = Texto(login, "correo"), token } });
            });

            Ruta("/receta/", "IdReceta", "IdReceta");
            Ruta("/receta/detalle", "IdDetalleReceta", "IdDetalleReceta");
            Ruta("/caducidades/", "IdCaducidades", "Id");
            Ruta("/caducidades/alerta", "IdProducto", "IdProducto");
        }

        /// <summary>
        /// GET and DELETE name the record by IdNegocio and the query key; POST adds it, PUT
        /// replaces it, both keyed by IdNegocio and the record's own key.
        /// </summary>
        private void Ruta(string ruta, string claveRegistro, string claveConsulta)
        {
            var almacen = datos.GetOrAdd(ruta, _ => new());
            string Clave(object negocio, object clave) => $"{negocio}/{clave}";

            app.MapGet(ruta, (HttpRequest peticion) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                var consulta = peticion.Query;
                bool hay = almacen.TryGetValue(Clave(consulta["IdNegocio"], consulta[claveConsulta]), out var registro);
                // An alert that does not exist yet is not an error: the client then creates it.
                if (!hay && ruta != "/caducidades/alerta") return Results.Ok(new { exito = 0, mensaje = "No existe el registro" });
                return Results.Ok(new { exito = 1, mensaje = "", data = hay ? (object)registro : null });
            });
            app.MapPost(ruta, (HttpRequest peticion, JsonElement registro) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                var conId = ConId(registro);
                almacen[Clave(Texto(conId, "IdNegocio"), Texto(conId, claveRegistro))] = conId;
                return Results.Ok(new { exito = 1, mensaje = "Registrado", data = conId });
            });
            app.MapPut(ruta, (HttpRequest peticion, JsonElement registro) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                string clave = Clave(Texto(registro, "IdNegocio"), Texto(registro, claveRegistro));
                if (!almacen.ContainsKey(clave)) return Results.Ok(new { exito = 0, mensaje = "No existe el registro" });
                almacen[clave] = registro;
                return Results.Ok(new { exito = 1, mensaje = "Actualizado", data = registro });
            });
            app.MapDelete(ruta, async (HttpRequest peticion) =>
            {
                if (!Autorizado(peticion)) return Results.Unauthorized();
                // The keys come in the query, or in a form body.
                var valores = peticion.HasFormContentType ? (IEnumerable<KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues>>)await peticion.ReadFormAsync() : peticion.Query;
                var campos = valores.ToDictionary(v => v.Key, v => v.Value.ToString(), StringComparer.OrdinalIgnoreCase);
                campos.TryGetValue("IdNegocio", out var negocio);
                campos.TryGetValue(claveConsulta, out var clave);
                return almacen.TryRemove(Clave(negocio, clave), out _)
                    ? Results.Ok(new { exito = 1, mensaje = "Eliminado" })
                    : Results.Ok(new { exito = 0, mensaje = "No existe el registro" });
            });
        }

        /// <summary>The record with the server's own Id set when it came without one.</summary>
        private JsonElement ConId(JsonElement registro)
        {
            var campos = registro.EnumerateObject().ToDictionary(p => p.Name, p => (object)p.Value, StringComparer.OrdinalIgnoreCase);
            if (!campos.TryGetValue("Id", out var id) || Texto(registro, "Id") == "0")
            {
                campos.Remove("Id");
                campos["id"] = Interlocked.Increment(ref siguienteId);
            }
            return JsonSerializer.SerializeToElement(campos);
        }

        /// <summary>A property's value as text, its name matched in any case.</summary>
        private static string Texto(JsonElement objeto, string nombre)
        {
            foreach (var propiedad in objeto.EnumerateObject())
            {
                if (string.Equals(propiedad.Name, nombre, StringComparison.OrdinalIgnoreCase))
                    return propiedad.Value.ValueKind == JsonValueKind.String ? propiedad.Value.GetString() : propiedad.Value.GetRawText();
            }
            return null;
        }

        private bool Autorizado(HttpRequest peticion)
        {
            string cabecera = peticion.Headers.Authorization.ToString();
            return cabecera.StartsWith("Bearer ") && tokens.ContainsKey(cabecera.Substring(7));
        }

        public static async Task<ServidorSync> Iniciar()
        {
            var servidor = new ServidorSync();
            await servidor.app.StartAsync();
            servidor.Url = servidor.app.Urls.First() + "/";
            return servidor;
        }

        public ValueTask DisposeAsync() => app.DisposeAsync();
    }
}
