/*
 * Keeps a point-of-sale terminal's local data and a remote server in step, in both directions. A
 * dispatcher timer fires every five minutes and runs a fixed sequence of upload steps. Each step
 * hands off to an application-layer object and logs any exception instead of letting it propagate.
 * In the other direction, a SignalR hub connection receives pushed stock and product changes,
 * applies them to the local database and invokes a confirmation back on the hub. The constructor
 * wires the timer, starts connecting and registers the shop's sync account in the background;
 * pushed updates are only handled once conectar has started the connection and registered its
 * handlers. Two static helpers rebuild the local sync tracking tables and delete the shop's rows
 * from the cloud database.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using static System.Net.WebRequestMethods;

namespace SistemaVentasWPF.cNegocio.Servicios
{
    public class Sincronizacion
    {
        /// <summary>
        /// The one hub connection for this instance, used by the constructor, the Closed handler,
        /// the timer tick and conectar; it is only ever restarted, never rebuilt.
        /// </summary>
        private HubConnection connection;

        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so the
        /// tick handler runs on that thread and moves the blocking uploads onto tasks.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// These objects are created once per instance and shared: caducidadesApplication and
        /// productosApplication are used both by the tick's uploads and by the hub handlers, which
        /// run on other threads.
        /// </summary>
        ProductosApplication productosApplication = new ProductosApplication();
        RepoSyncProducto SyncProducto = new RepoSyncProducto();
        VentasApplication ventasApplication= new VentasApplication();
        TicketsApplication ticketsApplication= new TicketsApplication();
        RecetasApplication recetasApplication = new RecetasApplication();
        InventarioApplication inventarioApplication = new InventarioApplication();
        CaducidadesApplication caducidadesApplication = new CaducidadesApplication();
        SincronizacionSyncSistemaVentas sincronizacionSyncSistemaVentas = new SincronizacionSyncSistemaVentas();
        RegistroLogs registroLogs= new RegistroLogs();

        /// <summary>
        /// The hub address is this base plus "productohub", so the value must keep its trailing
        /// slash.
        /// </summary>
        string BASE_URL = "https://hub-server.example/";
        public Sincronizacion()
        {

            timer.Tick += ejecutarSincronizacion;
                // The first tick comes one full interval after Start, so nothing is uploaded
                // during the first five minutes.
                timer.Interval = new TimeSpan(0, 5, 0);
                if (!timer.IsEnabled) timer.Start();


            // No automatic reconnect is configured; reconnection is handled by the Closed handler
            // below and by the state check in each tick.
            connection = new HubConnectionBuilder()
          .WithUrl(BASE_URL +"productohub")
          .Build();

            // Closed is raised for a connection that had started and then dropped; a StartAsync
            // that throws inside conectar does not raise it.
            connection.Closed += async (error) =>
            {
                // Waits a random 0 to 4 whole seconds before reconnecting, so terminals that lost
                // the same server do not all reconnect at the same moment. conectar also joins the
                // shop's group again.
                await Task.Delay(new Random().Next(0, 5) * 1000);
                conectar();

            };
            // conectar is async void and is not awaited, so the constructor returns before the
            // connection is up or any handler is registered.
            conectar();

            // The shop's sync account is created once, off the UI thread, before the first tick
            // logs in with it.
            new Task(() => RegistrarUsuarioPOS()).Start();
        }

        /// <summary>
        /// Failures are only logged and not retried here. The log text is the message followed
        /// directly by the first inner exception's message, with no separator; for example, "Error"
        /// with inner "Timeout" is logged as "ErrorTimeout".
        /// </summary>
        public void RegistrarUsuarioPOS()
        {
            try
            {
                sincronizacionSyncSistemaVentas.RegistrarUsuarioPOS();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        /// <summary>
        /// Each step is awaited before the next is created, so the uploads run one at a time in
        /// this order: products, cancellations, refunds, tickets, sales, recipes, recipe details,
        /// expiry lots and expiry alerts. Because every step catches its own exceptions, one
        /// failing step does not stop the ones after it.
        /// </summary>
        async public void ejecutarSincronizacion(object sender, EventArgs e)
        {
            // Restarts the hub connection after a failed conectar, so pushed updates resume at
            // the next tick.
            if (connection.State == HubConnectionState.Disconnected)
            {
                conectar();
            }
            // Creating the task and starting it moves the blocking upload off the dispatcher
            // thread, and the await returns control to that thread between steps.
            Task subirInforProductos = new Task(() => subirProductos());
            subirInforProductos.Start();
            await subirInforProductos;

            Task subirinfoCancelaciones = new Task(() => subirCancelaciones());
            subirinfoCancelaciones.Start();
            await subirinfoCancelaciones;

            Task subirInfoReembolsos = new Task(() => subirReembolsos());
            subirInfoReembolsos.Start();
            await subirInfoReembolsos;

            Task subirinfotickets = new Task(() => subirTickets());
            subirinfotickets.Start();
            await subirinfotickets;

            Task subirinfoventas = new Task(() => subirVentas());
            subirinfoventas.Start();
            await subirinfoventas;

            // Recipes are uploaded before recipe detail rows, and just after that, lots before
            // alerts.
            Task subirrecetas = new Task(() => subirRecetas());
            subirrecetas.Start();
            await subirrecetas;

            Task subirDetrecetas = new Task(() => SubirDetalleRecetas());
            subirDetrecetas.Start();
            await subirDetrecetas;

            Task sbcaducidades = new Task(() => subirCaducidades());
            sbcaducidades.Start();
            await sbcaducidades;

            Task alertascaducidades = new Task(() => SubirAlertas());
            alertascaducidades.Start();
            await alertascaducidades;

        }

        /// <summary>
        /// The subir methods below share one shape: a single application call, with any exception
        /// logged in the same way as in RegistrarUsuarioPOS.
        /// </summary>
        public void subirProductos()
        {
            try
            {
                productosApplication.SincronizarProductos();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void subirRecetas()
        {
            try
            {
                recetasApplication.SincronizarRecetas();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void SubirDetalleRecetas()
        {
            try
            {
                recetasApplication.SincronizarDetalleRecetas();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void subirCaducidades()
        {
            try
            {
                caducidadesApplication.Sincronizar();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void subirVentas()
        {
            try
            {
                ventasApplication.Sincronizar();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void subirTickets()
        {
            try
            {
                ticketsApplication.Sincronizar();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void subirCancelaciones()
        {
            try
            {
                ticketsApplication.SincronizarCancelaciones();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void subirReembolsos()
        {
            try
            {
                ticketsApplication.SincronizarReembolsos();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }

        public void SubirAlertas()
        {
            try
            {
                caducidadesApplication.SincronizarAlertas();
            }
            catch (Exception ex)
            {
                string iex = ex.InnerException != null ? ex.InnerException.Message : "";
                registroLogs.guardarGeneralesLog($"{ex.Message}{iex}");
            }
        }
        /// <summary>
        /// Starts the connection, joins the shop's group, then replaces the three handlers. As
        /// async void, its callers cannot await it or see its failures. If the connection is not
        /// Disconnected, StartAsync throws, and the catch ends the call without registering the
        /// handlers again.
        /// </summary>
        async public void conectar()
        {
            try
            {
 
                    await connection.StartAsync();
                    // Joins the server group named after this shop, so pushed updates reach only
                    // terminals of the same shop.
                    await connection.InvokeAsync("Agregar_A_Grupo", Properties.Settings.Default.NombreNegocio);
                    // Each successful call to conectar registers the handlers again, so the
                    // earlier ones are removed first and every pushed update runs once.
                    connection.Remove("Actualizacion");
                    connection.Remove("ActualizaProducto");
                    connection.Remove("ConfirmarConexion");
                    // Arguments arrive in order: product id, quantity, movement code, user name,
                    // lot and date. A non-empty lot updates or creates an expiry lot; an empty lot
                    // records a plain inventory movement instead.
                    connection.On<string, double, int,string,string,DateTime>("Actualizacion", (producto, cantidad, movimiento,idUsuario,lote, fecha ) =>
                    {

                        if (!string.IsNullOrEmpty(lote))
                        {
                            // The lot is looked up by product id and lot code together.
                            Caducidade detCaducidad = caducidadesApplication.GetLote(producto, lote);
                            if (detCaducidad != null)
                            {
                                detCaducidad.FechaCaducidad = fecha;
                                // The pushed quantity replaces the lot's stock rather than being
                                // added to it.
                                detCaducidad.Existencia = Convert.ToDecimal(cantidad);
                                // Movement code 4 maps to 'A', 1 maps to '+', and every other
                                // value maps to '-'; for example, 2 gives '-'.
                                char m = (movimiento == 4 ? 'A': (movimiento == 1?'+':'-'));
                                caducidadesApplication.actLote(detCaducidad, m);
                            }
                            else
                            {
                                // A lot not found locally is created with the pushed quantity; on
                                // this path the movement code is not used.
                                Caducidade nCaducidad= new Caducidade()
                                {
                                    IdProducto= producto,
                                    Existencia= Convert.ToDecimal(cantidad),
                                    Lote= lote,
                                    FechaCaducidad = fecha
                                };
                                caducidadesApplication.nuevoLote(nCaducidad);
                            }
                            // After the lot changes, the product's stock is recomputed from its
                            // lots, and the lots are uploaded at once rather than at the next
                            // tick.
                            caducidadesApplication.ActualizaExistenciaConLotes(producto);
                            subirCaducidades();
                        }
                        else
                        {
                            // FechaMovimiento takes the local clock; the pushed date is used only
                            // on the lot path.
                            MovimientosInventario inv = new MovimientosInventario()
                            {
                                Cantidad = Convert.ToDecimal(cantidad),
                                Movimiento = movimiento,
                                IdProducto = producto,
                                FechaMovimiento = DateTime.Now,
                                NomUsuario = idUsuario

                            };
                            inventarioApplication.registrarInventario(inv);
                        }
                        // Both paths end by reloading the product and saving it through
                        // actualizaProducto with an empty second argument.
                        var prdouc = productosApplication.detalleProducto(producto);
                        productosApplication.actualizaProducto(prdouc, "");

                        // The confirmation is not awaited, so the handler finishes without waiting
                        // for the server. It sends the product's name, whereas ActualizaProducto
                        // sends the product id.
                        connection.InvokeAsync("ConfirmarOperacion", Properties.Settings.Default.NombreNegocio, prdouc.Nombre);

                    });

                    // Each pushed value overwrites the matching local product field, and the
                    // product is then saved and confirmed.
                    connection.On<string, double, bool, bool, bool, bool,string,double>("ActualizaProducto", (producto, precio, gramaje, caducidades, inventario, ventaindividual,descripcion,costo) =>
                    {
                        var prodc = productosApplication.detalleProducto(producto);
                        prodc.Precio = precio;
                        prodc.Gramaje = (gramaje);
                        prodc.Caducidades = caducidades;
                        prodc.Inventario = (inventario);
                        prodc.VentaIndividual = (ventaindividual);
                        prodc.Descripcion = descripcion;
                        prodc.Costo = costo;
                        productosApplication.actualizaProducto(prodc, "");

                        connection.InvokeAsync("ConfirmarOperacion", Properties.Settings.Default.NombreNegocio, producto);

                    });

                    // The incoming message is ignored; the reply sends the shop name as both
                    // arguments.
                    connection.On<string>("ConfirmarConexion", (mensaje) =>
                    {
                        connection.InvokeAsync("ValidarConexionRetorno", Properties.Settings.Default.NombreNegocio, Properties.Settings.Default.NombreNegocio);

                    });

                

            }
            catch (Exception)
            {
                // A failed start is tried again by the next tick, which calls conectar while the
                // connection is down.
            }

        }

        /// <summary>
        /// Empties every local Sync table and inserts one row for each existing record, with
        /// Actualizar set to 0. It runs as a single raw SQL batch on a new context.
        /// </summary>
        public static void Reiniciar()
        {
            using(var db = new SistemaVentasContext())
            {
                db.Database.ExecuteSqlRaw(@"
                    truncate table SyncProductos;
                    truncate table SyncTickets;
                    truncate table SyncVentas;
                    truncate table SyncCancelaciones;
                    truncate table SyncReembolsos;
                    truncate table SyncRecetas;
                    truncate table SyncDetalleRecetas;
                    truncate table SyncCaducidades;
                    truncate table SyncAlertaCaducidades;
                    truncate table SyncmovimientosInventario;

                    insert into SyncProductos (IdProducto,Actualizar) select p.IdProducto,0 as Actualizar from Productos p;
                    insert into SyncTickets (IdTicket,IdProducto,Actualizar) select IdTicket,IdProducto,0 from Ticket;
                    insert into SyncVentas(IdVenta,Actualizar) select IdVenta,0 from Ventas;
                    insert into SyncCancelaciones(IdCancelacion,Actualizar) select Id,0 from Cancelaciones;
                    insert into SyncReembolsos(IdReembolso,Actualizar) select Id,0 from Reembolsos;
                    insert into SyncRecetas(IdReceta,Actualizar) select IdReceta,0 from Recetas;
                    insert into SyncDetalleRecetas(IdDetalleReceta,Actualizar) select IdDetalleReceta,0 from DetalleRecetas;
                    insert into SyncCaducidades(IdCaducidades,Actualizar) select Id,0 from Caducidades;
                    insert into SyncAlertaCaducidades(IdAlertaCaducidades,Actualizar) select Id,0 from AlertaCaducidad;
                    insert into SyncmovimientosInventario(IdProducto,FechaMovimiento,Actualizar) select mi.IdProducto,mi.FechaMovimiento,0 from MovimientosInventario mi;
                ");
                db.SaveChanges();
            }

            return;
        }

        /// <summary>
        /// Deletes this shop's rows from eight cloud tables, in the order listed.
        /// ExecuteSqlInterpolated sends each {idNegocio} as a parameter rather than splicing it
        /// into the SQL text.
        /// </summary>
        public static void BorrarDatosNube(int idNegocio)
        {
            // This context points at the cloud sync database, not at the local
            // SistemaVentasContext used by Reiniciar.
            using (var db = new Domain.SistemaVentasSync.EF.melranexc_sistemaventasSyncContext())
            {
                db.Database.ExecuteSqlInterpolated($@"
                        DELETE FROM Ventas where IdNegocio = {idNegocio};
                        DELETE FROM Tickets where IdNegocio = {idNegocio};
                        DELETE FROM Productos where IdNegocio = {idNegocio};
                        DELETE FROM Recetas where IdNegocio = {idNegocio};
                        DELETE FROM Reembolsos where IdNegocio = {idNegocio};
                        DELETE FROM Cancelaciones where IdNegocio ={idNegocio};
                        DELETE FROM DetalleRecetas where IdNegocio ={idNegocio};
                        DELETE FROM AlertaCaducidads where IdNegocio ={idNegocio};
                    ");

            }
        }


    }
}
