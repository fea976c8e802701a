using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using SistemaVentasWPF.cNegocio;
using SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using Stubs.SistemaLealtadApi;
using Stubs.Sivetel;
using Stubs.SyncSistemaVentas;
using Xunit;
using Ajustes = SistemaVentasWPF.Properties.Settings;
using Cliente = SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi.Cliente;

namespace SistemaVentasWPF.Tests
{
    /// <summary>
    /// The program's clients of the loyalty API, Sivetel, the sync API and the FTP server, each
    /// against its stand-in on this machine.
    /// </summary>
    public class ServidoresExternosTests
    {
        /// <summary>
        /// Tries at most 100 times, 50 ms apart (about 5 seconds), and asserts the condition once
        /// more at the end.
        /// </summary>
        private static async Task Esperar(Func<bool> condicion)
        {
            for (int i = 0; i < 100 && !condicion(); i++)
            {
                await Task.Delay(50);
            }
            Assert.True(condicion());
        }

        /// <summary>The shop's loyalty account, made and signed in as the program's start does it.</summary>
        private static async Task<SistemaLealtadApi> SesionLealtad(ServidorLealtad servidor)
        {
            Ajustes.Default.urlSistemaLealtad = servidor.Url;
            Ajustes.Default.NombreNegocio = "Abarrotes Lupita";
            // Clearing the token makes Inicio start with no session.
            Ajustes.Default.tokenSistemaLealtad = "";
            var api = new SistemaLealtadApi();
            var cuenta = new Login { correo = "Abarrotes Lupita", pass = "PASSWORD_PLACEHOLDER" };
            // The first start registers the account; the next one signs in.
            api.Inicio();
            await Esperar(() => api.ValidarUsuario(cuenta).Result);
            api.Inicio();
            await Esperar(() => !string.IsNullOrEmpty(Ajustes.Default.tokenSistemaLealtad));
            return api;
        }

        [Fact]
        public async Task Lealtad_ClienteRegistradoEncontradoYPuntosSumadosYUsados()
        {
            await using var servidor = await ServidorLealtad.Iniciar();
            var api = await SesionLealtad(servidor);
            var negocio = await api.ConsultarNegocio("Abarrotes Lupita");

            var cliente = await api.RegistrarCliente(new Cliente { Nombres = "Ana", ApellidoPaterno = "Ruiz", ApellidoMaterno = "Paz", Celular = "5512345678", Correo = "ana@correo.mx", Pin = "1234", PorcentajeRetorno = 10 });
            var encontrado = await api.BuscarClientePorCelular("5512345678");
            Assert.Equal(cliente.id, encontrado.id);
            // The PIN read back equals the program's Encriptar256 of "1234", not the plain digits.
            Assert.Equal(new Auxiliares().Encriptar256("1234"), encontrado.Pin);

            // With PorcentajeRetorno 10, a 500 purchase is expected to add 50 points. Spending 20
            // then leaves 50 − 20 = 30, which the later lookup reads back as the balance.
            var suma = await api.RegistrarTransaccion(cliente.id, 500, "sum", negocio.id);
            var resta = await api.RegistrarTransaccion(cliente.id, 20, "res", negocio.id);

            Assert.Equal("50", suma.SaldoNuevo);
            Assert.Equal("30", resta.SaldoNuevo);
            Assert.Equal(30, (await api.BuscarClientePorCelular("5512345678")).Saldo);
        }

        [Fact]
        public async Task Lealtad_Un401BorraElTokenYVuelveAIniciarSesion()
        {
            await using var servidor = await ServidorLealtad.Iniciar();
            await SesionLealtad(servidor);
            // Replaces the saved token with one this session never received, so the next call is
            // refused.
            Ajustes.Default.tokenSistemaLealtad = "caducado";

            // A fresh client reads the token from the settings. Its lookup returns null, and a new
            // sign-in later stores a different token.
            Assert.Null(await new SistemaLealtadApi().BuscarClientePorCelular("5512345678"));
            await Esperar(() => !string.IsNullOrEmpty(Ajustes.Default.tokenSistemaLealtad) && Ajustes.Default.tokenSistemaLealtad != "caducado");
        }

        /// <summary>The shop's Sivetel account, as the local table holds it.</summary>
        private class CuentaSivetel : IRepoSivetel
        {
            private Sivetel cuenta = new Sivetel { Id = 1, Cuenta = "1001", Usuario = "caja1", Pass = "secreto" };
            public Sivetel ConsultaConfiguracion() => cuenta;
            public void RegistrarConfiguracion(Sivetel sivetel) => cuenta = sivetel;
            public void ActualizarConfiguracion(Sivetel sivetel) => cuenta = sivetel;
            public void EliminarConfiguracion() => cuenta = null;
        }

        private static Task<ServidorSivetel> IniciarSivetel() => ServidorSivetel.Iniciar("1001", "caja1", "secreto", 500, 1000,
            new List<Articulo> { new Articulo { nombre = "Telcel", codigo = "TEL50", descripcion = "Telcel $50", monto = "50" } },
            new List<Articulo> { new Articulo { nombre = "CFE", codigo = "CFE", descripcion = "Luz" } });

        [Fact]
        public async Task Sivetel_RecargaYPagoDeServicioDescuentanElSaldo()
        {
            await using var servidor = await IniciarSivetel();
            Ajustes.Default.ComisionRecarga = 5;
            Ajustes.Default.ComisionServicios = 10;
            var sivetel = new SivetelApplication(new CuentaSivetel(), new SivetelServices(servidor.Url));

            var recarga = await sivetel.RealizarRecargaPago("TEL50", "", "5512345678", "");
            var pago = await sivetel.RealizarRecargaPago("CFE", "0123456789", "", "350");
            var saldos = await new SivetelServices(servidor.Url).ConsultarSaldos(new CuentaSivetel().ConsultaConfiguracion());

            // The shop charges the provider's amount plus its commission.
            Assert.Equal("55", recarga.data.monto);
            Assert.Equal("360", pago.data.monto);
            Assert.Equal("0123456789", pago.data.referencia);
            // The balances drop by the provider amounts only: 500 − 50 = 450 and 1000 − 350 = 650.
            // The charged 55 and 360 include the commissions of 5 and 10.
            Assert.Equal("450", saldos.data.tiempoaire);
            Assert.Equal("650", saldos.data.pagoservicios);
        }

        [Fact]
        public async Task Sivetel_UnaReservaRechazadaNoSeProcesa()
        {
            await using var servidor = await IniciarSivetel();
            var sivetel = new SivetelApplication(new CuentaSivetel(), new SivetelServices(servidor.Url));

            var respuesta = await sivetel.RealizarRecargaPago("MOV100", "", "5512345678", "");

            Assert.False(respuesta.status);
            Assert.Equal("Producto no disponible", respuesta.message);
            Assert.Null(respuesta.data.requestid);
            Assert.Equal(500, servidor.TiempoAire);
        }

        private static async Task<SincronizacionSyncSistemaVentas> SesionSync(ServidorSync servidor)
        {
            Ajustes.Default.urlSyncSistemaVentas = servidor.Url;
            // Clearing the token leaves the new client without a session.
            Ajustes.Default.tokenSyncSistemaVentas = "";
            Ajustes.Default.IdNegocioOnline = 7;
            Ajustes.Default.NombreNegocio = "Abarrotes Lupita";
            return new SincronizacionSyncSistemaVentas();
        }

        [Fact]
        public async Task Sync_LineaDeRecetaYLoteSubidosSeLeenDeVuelta()
        {
            await using var servidor = await ServidorSync.Iniciar();
            var sync = await SesionSync(servidor);

            // A recipe line is pushed, then pushed again with a new quantity, which updates it.
            await sync.RegistrarActualizarDetalleReceta(new DetalleReceta { IdDetalleReceta = 5, IdReceta = 3, SubProducto = "750100", Cantidad = 2 });
            await sync.RegistrarActualizarDetalleReceta(new DetalleReceta { IdDetalleReceta = 5, IdReceta = 3, SubProducto = "750100", Cantidad = 3 });
            var linea = await sync.TraerDetalleReceta(5);
            Assert.Equal(3, linea.IdReceta);
            Assert.Equal(3, linea.Cantidad);

            var caducidad = new DateTime(2027, 2, 1);
            // The expiry date is compared exactly below, so it has to come back unchanged through
            // the JSON that the client sends and reads.
            await sync.RegistrarActualizarCaducidad(new Caducidade { Id = 11, IdProducto = "750100", Lote = "L-01", FechaCaducidad = caducidad, Existencia = 24 });
            var lote = await sync.TraerCaducidad(11);
            Assert.Equal("L-01", lote.Lote);
            Assert.Equal(24, lote.Existencia);
            Assert.Equal(caducidad, lote.FechaCaducidad);
        }

        [Fact]
        public async Task Sync_ExitoCeroEsUnError()
        {
            await using var servidor = await ServidorSync.Iniciar();
            var sync = await SesionSync(servidor);
            await sync.IniciarSesion();

            // Nothing was pushed, so removing recipe 99 gets exito 0 with "No existe el registro".
            // ThrowsAsync passes only for an exception of exactly type Exception carrying that
            // message.
            var error = await Assert.ThrowsAsync<Exception>(() => sync.EliminarReceta(99));
            Assert.Equal("No existe el registro", error.Message);
        }

        [Fact]
        public async Task Ftp_ElRespaldoMasNuevoSeSubeYSoloQuedanTres()
        {
            string nube = Directory.CreateTempSubdirectory("ftp").FullName;
            Directory.CreateDirectory(Path.Combine(nube, "RespaldosBD"));
            for (int dia = 1; dia <= 4; dia++)
            {
                // Four older backups whose names differ only in the day field, 01 to 04, so
                // ordinal name order is also age order.
                File.WriteAllText(Path.Combine(nube, "RespaldosBD", $"Abarrotes Lupita_N_2026-12-0{dia}-08-00-00.BAK"), "viejo");
            }
            // The program's own backup folder: only the file made here is removed afterwards.
            string respaldo = "C:/SistemaVentas/BAK/Abarrotes Lupita_N_2026-12-13-08-00-00.BAK";
            Directory.CreateDirectory(Path.GetDirectoryName(respaldo));
            File.WriteAllText(respaldo, "respaldo de hoy");

            using var servidor = await IniciarFtp(nube);
            try
            {
                Ajustes.Default.NombreNegocio = "Abarrotes Lupita";

                var ftp = new FtpServices();
                // Uploads first, then prunes. With the new file the folder holds five backups, and
                // keeping three drops the two oldest, 01 and 02.
                ftp.respaldarNube();
                ftp.BorrarRespaldosViejosNube();

                var quedan = Directory.GetFiles(Path.Combine(nube, "RespaldosBD")).Select(Path.GetFileName).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "Abarrotes Lupita_N_2026-12-03-08-00-00.BAK", "Abarrotes Lupita_N_2026-12-04-08-00-00.BAK", "Abarrotes Lupita_N_2026-12-13-08-00-00.BAK" }, quedan);
                // quedan[2] is the newest name after sorting, and its text shows it is the
                // uploaded file rather than an old one.
                Assert.Equal("respaldo de hoy", File.ReadAllText(Path.Combine(nube, "RespaldosBD", quedan[2])));
            }
            finally
            {
                // Runs even when an assertion fails, so the python process is stopped and the
                // backup made here is removed either way.
                servidor.Kill();
                File.Delete(respaldo);
            }
        }

        [Fact]
        public async Task Ftp_LaActualizacionSeOfreceSoloSiEstaElSiguientePaquete()
        {
            string nube = Directory.CreateTempSubdirectory("ftp").FullName;
            Directory.CreateDirectory(Path.Combine(nube, "ActualizacionesSistemaVentasWPF"));

            using var servidor = await IniciarFtp(nube);
            try
            {
                // The folder is empty, so no update is offered for 2.0.0.4. Writing the single
                // file 2-0-0-5.zip is enough to change the answer.
                Assert.False(Versionamiento.NuevaVersionDisponible("2.0.0.4"));
                File.WriteAllText(Path.Combine(nube, "ActualizacionesSistemaVentasWPF", "2-0-0-5.zip"), "paquete");
                Assert.True(Versionamiento.NuevaVersionDisponible("2.0.0.4"));
            }
            finally
            {
                servidor.Kill();
            }
        }

        /// <summary>
        /// Debian's pyftpdlib serving the folder, and the program's FTP settings pointed at it. Like
        /// the shop's FTP host, it answers SIZE in ASCII mode too (pyftpdlib alone refuses it), which
        /// is how the update lookup asks whether a package exists.
        /// </summary>
        private const string ServidorFtp = @"
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
class Manejador(FTPHandler):
    def ftp_SIZE(self, path):
        self._current_type = 'i'
        FTPHandler.ftp_SIZE(self, path)
Manejador.authorizer = DummyAuthorizer()
Manejador.authorizer.add_user('respaldo', 'clave', sys.argv[2], perm='elradfmwMT')
FTPServer(('127.0.0.1', int(sys.argv[1])), Manejador).serve_forever()";

        private static async Task<Process> IniciarFtp(string carpeta)
        {
            // Binding to port 0 lets the system choose a free port, which is read and then
            // released for the python server to take.
            var escucha = new TcpListener(System.Net.IPAddress.Loopback, 0);
            escucha.Start();
            int puerto = ((System.Net.IPEndPoint)escucha.LocalEndpoint).Port;
            escucha.Stop();
            // With -c, the script sees "-c" as sys.argv[0], so the port and the folder arrive as
            // sys.argv[1] and sys.argv[2].
            var servidor = Process.Start(new ProcessStartInfo("/usr/bin/python3", new[] { "-c", ServidorFtp, puerto.ToString(), carpeta }) { RedirectStandardError = true });
            // The FTP settings are set only after a TCP connection succeeds, that is, once the
            // server is listening.
            await Esperar(() => { try { using var c = new TcpClient("127.0.0.1", puerto); return true; } catch (SocketException) { return false; } });
            Ajustes.Default.servidorFtp = $"ftp://127.0.0.1:{puerto}/";
            // The user and password match the account the script adds with add_user.
            Ajustes.Default.usuarioFtp = "respaldo";
            Ajustes.Default.contrasenaFtp = "clave";
            return servidor;
        }
    }
}
