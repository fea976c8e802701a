/*
 * Brings the local SQL Server databases up to date and carries data over from an earlier database
 * into the current one. EjecutarMigraciones applies pending Entity Framework Core migrations to
 * two contexts in turn, and logs failures instead of throwing them. ValidarExistaVersionAnterior
 * asks the server, through an output parameter, whether a database named SistemaVentas exists.
 * MigrarDesdeBDAnterior copies rows table by table from SistemaVentas into
 * SistemaVentasNuevaVersion with raw SQL sent over the main context's connection, adding the
 * source rows again on every call except for Usuarios, which it empties first. The methods share
 * nothing but the log helper and never call each other, so the order of calls is up to the caller.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.cNegocio.Servicios;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Data;
using System.Windows.Controls;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class MigracionApplication
    {
        /// <summary>
        /// Created with each instance and written only from the catch in EjecutarMigraciones. It
        /// receives just the exception message, so the stack trace and inner exceptions are not
        /// recorded.
        /// </summary>
        RegistroLogs registroLogs = new();
        /// <summary>
        /// Migrates the main database first and the sync database second, each through its own
        /// short-lived context. Both steps sit in one try block, so if the first migration throws,
        /// the second never runs. The exception is logged and swallowed, so the caller gets no
        /// signal that either step failed.
        /// </summary>
        public void EjecutarMigraciones()
        {
            try
            {
                // The context is disposed as soon as its migration finishes, which releases its
                // connection before the next database is touched.
                using (var db = new SistemaVentasContext())
                {
                    // Migrate also creates the database when it does not exist yet. It applies
                    // only migrations not already recorded in the database's migrations history,
                    // so once the schema is current a repeat call changes nothing.
                    db.Database.Migrate();

                }

                // Reached only when the main database migrated without throwing. The sync context
                // type is written with its namespace because only the main EF namespace is
                // imported at the top of the file.
                using (var dbSync = new Domain.SistemaVentasSync.EF.melranexc_sistemaventasSyncContext())
                {
                    dbSync.Database.Migrate();

                }


            }
            catch (Exception ex)
            {
                // Returns normally after logging, so callers carry on whether or not the schemas
                // were updated.
                registroLogs.guardarLoginLog(ex.Message);
            }
        }

        /// <summary>
        /// Reports whether a database named SistemaVentas exists on the server that the main
        /// context connects to. The context's connection has to open before the check can run.
        /// </summary>
        public bool ValidarExistaVersionAnterior()
        {
            // The context serves only to supply a connection; no entities are queried.
            using (var db = new SistemaVentasContext())
            {
                // Declared as an output bit so the batch can write its answer into it; after
                // ExecuteSqlRaw returns, Value holds that answer.
                SqlParameter Existe = new SqlParameter("@Existe", SqlDbType.Bit)
                {
                    Direction = ParameterDirection.Output
                };
                // USE [master] switches the session to master so that the sysdatabases
                // compatibility view can be searched by name. Both branches assign @Existe, so the
                // batch always leaves exactly one of 1 or 0 in the parameter.
                db.Database.ExecuteSqlRaw(@"
                    USE [master]

                    IF EXISTS (SELECT * FROM sysdatabases WHERE (name = 'SistemaVentas'))
						BEGIN
							Select @Existe=1;
						END
					ELSE
						BEGIN
							Select @Existe=0;
						END", Existe);

                // The bit comes back boxed as a bool, and the cast unwraps it: @Existe=1 gives
                // true and @Existe=0 gives false.
                return (bool)(Existe.Value == DBNull.Value ? null : Existe.Value);
            }

        }

        /// <summary>
        /// Copies every listed table from SistemaVentas into SistemaVentasNuevaVersion using
        /// three-part names, so both databases must live on the server the main context connects
        /// to. It sends three ExecuteSqlRaw batches in order. Nothing here catches exceptions or
        /// wraps the batches in a transaction, so an error stops the later batches, while rows
        /// already copied stay in the target.
        /// </summary>
        public void MigrarDesdeBDAnterior()
        {
            using (var db = new SistemaVentasContext())
            {
                // First batch, covering AlertaCaducidad through Descuentos. Each table follows one
                // pattern: two select * statements whose result sets ExecuteSqlRaw discards, then
                // an INSERT ... SELECT of the listed columns. Caja, Cancelaciones and Descuentos
                // turn IDENTITY_INSERT on, so their source ids are kept and ids stored elsewhere,
                // such as IdCaja in MovimientosCaja, still match. SQL Server lets only one table
                // per session have IDENTITY_INSERT on, so each ON must be followed by its OFF
                // before the next table. Conteos copies IdConteo without IDENTITY_INSERT, which
                // works only if that column is not an identity column in the target.
                db.Database.ExecuteSqlRaw(@"
                        -- ALERTACADUCIDAD
                        select * from [SistemaVentasNuevaVersion].dbo.AlertaCaducidad;
                        select * from [SistemaVentas].dbo.AlertaCaducidad;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.AlertaCaducidad ON
                        insert into [SistemaVentasNuevaVersion].dbo.AlertaCaducidad (IdProducto,Dias) 
                        select IdProducto,Dias from [SistemaVentas].dbo.AlertaCaducidad;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.AlertaCaducidad OFF
                        -- CADUCIDADES
                        select * from [SistemaVentasNuevaVersion].dbo.Caducidades;
                        select * from [SistemaVentas].dbo.Caducidades;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Caducidades ON
                        insert into [SistemaVentasNuevaVersion].dbo.Caducidades (Lote,FechaCaducidad,Existencia,IdProducto)
                        select Lote,FechaCaducidad,Existencia,IdProducto from [SistemaVentas].dbo.Caducidades;
                        --SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Caducidades OFF
                        -- CAJA
                        select * from [SistemaVentasNuevaVersion].dbo.Caja;
                        select * from [SistemaVentas].dbo.Caja;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Caja ON
                        insert into [SistemaVentasNuevaVersion].dbo.Caja(IdCaja,Estatus,FechaApertura,FechaCierre,IdUsuario) 
                        select IdCaja,Estatus,FechaApertura,FechaCierre,IdUsuario from [SistemaVentas].dbo.Caja;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Caja OFF
                        -- CANCELACIONES
                        select * from [SistemaVentasNuevaVersion].dbo.Cancelaciones;
                        select * from [SistemaVentas].dbo.Cancelaciones;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Cancelaciones ON
                        insert into [SistemaVentasNuevaVersion].dbo.Cancelaciones (Id,FechaRegistro,IdUsuario,IdTicket,IdProducto,Precio,Descuento,Cantidad,Total)
                        select Id,FechaRegistro,IdUsuario,IdTicket,IdProducto,Precio,Descuento,Cantidad,Total from [SistemaVentas].dbo.Cancelaciones;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Cancelaciones OFF
                        -- CONTEOS
                        select * from [SistemaVentasNuevaVersion].dbo.Conteos;
                        select * from [SistemaVentas].dbo.Conteos;
                        /** SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Conteos ON **/
                        insert into [SistemaVentasNuevaVersion].dbo.Conteos (IdConteo,NomUsuario,FechaConteo,FechaRegistro,iteracion)
                        select IdConteo,NomUsuario,FechaConteo,FechaRegistro,iteracion from [SistemaVentas].dbo.Conteos;
                        /** SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Conteos OFF **/
                        -- Descuentos
                        select * from [SistemaVentasNuevaVersion].dbo.Descuentos;
                        select * from [SistemaVentas].dbo.Descuentos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Descuentos ON
                        insert into [SistemaVentasNuevaVersion].dbo.Descuentos (IdDescuento,IdProducto,FechaInicio,FechaFin,TipoDescuento,Piezas,Descuento)
                        select IdDescuento,IdProducto,FechaInicio,FechaFin,TipoDescuento,Piezas,Descuento from [SistemaVentas].dbo.Descuentos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Descuentos OFF
                ");

                // Second batch, covering detalleConteo through MovimientosCaja, following the same
                // pattern; it runs only after the first batch has returned. MercadoPago_Cajas and
                // MercadoPago_Sucursal copy their id column without IDENTITY_INSERT, so that
                // column cannot be an identity column in the target. Importes and MercadoPago_Conf
                // list no id column at all, so any unlisted columns take whatever the target table
                // supplies.
                db.Database.ExecuteSqlRaw(@"
                        -- detalleConteo
                        select * from [SistemaVentasNuevaVersion].dbo.detalleConteo;
                        select * from [SistemaVentas].dbo.detalleConteo;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.detalleConteo ON
                        insert into [SistemaVentasNuevaVersion].dbo.detalleConteo (IdDetalleConteo,IdConteo,IdProducto,Cantidad,Conteo,Diferencia,Comentarios,iteracion)
                        select IdDetalleConteo,IdConteo,IdProducto,Cantidad,Conteo,Diferencia,Comentarios,iteracion from [SistemaVentas].dbo.detalleConteo ;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.detalleConteo OFF
                        -- DetalleRecetas
                        select * from [SistemaVentasNuevaVersion].dbo.DetalleRecetas;
                        select * from [SistemaVentas].dbo.DetalleRecetas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.DetalleRecetas ON
                        insert into [SistemaVentasNuevaVersion].dbo.DetalleRecetas (IdDetalleReceta,IdReceta,SubProducto,Cantidad)
                        select IdDetalleReceta,IdReceta,SubProducto,Cantidad from [SistemaVentas].dbo.DetalleRecetas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.DetalleRecetas OFF
                        -- Equipos
                        select * from [SistemaVentasNuevaVersion].dbo.Equipos;
                        select * from [SistemaVentas].dbo.Equipos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Equipos ON
                        insert into [SistemaVentasNuevaVersion].dbo.Equipos(id,MAC)
                        select id,MAC from [SistemaVentas].dbo.Equipos ;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Equipos OFF

                        -- Grupos
                        select * from [SistemaVentasNuevaVersion].dbo.Grupos;
                        select * from [SistemaVentas].dbo.Grupos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Grupos ON
                        insert into [SistemaVentasNuevaVersion].dbo.Grupos(idGrupo,Grupo)
                        select idGrupo,Grupo from [SistemaVentas].dbo.Grupos ;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Grupos OFF
                        -- Importes
                        select * from [SistemaVentasNuevaVersion].dbo.Importes;
                        select * from [SistemaVentas].dbo.Importes;
                        /** SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Importes ON **/
                        insert into [SistemaVentasNuevaVersion].dbo.Importes(IdProducto,IdTicket,Cantidad,Precio,Total)
                        select IdProducto,IdTicket,Cantidad,Precio,Total from [SistemaVentas].dbo.Importes ;
                        /** SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Importes OFF **/
                        -- MercadoPago_Cajas
                        select * from [SistemaVentasNuevaVersion].dbo.MercadoPago_Cajas;
                        select * from [SistemaVentas].dbo.MercadoPago_Cajas;
                        /** SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MercadoPago_Cajas ON **/
                        insert into [SistemaVentasNuevaVersion].dbo.MercadoPago_Cajas(id,Caja,Identificador,MAC)
                        select id,Caja,Identificador,MAC from [SistemaVentas].dbo.MercadoPago_Cajas ;
                        /** SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MercadoPago_Cajas OFF **/
                        -- MercadoPago_Conf
                        select * from [SistemaVentasNuevaVersion].dbo.MercadoPago_Conf;
                        select * from [SistemaVentas].dbo.MercadoPago_Conf;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MercadoPago_Conf ON
                        insert into [SistemaVentasNuevaVersion].dbo.MercadoPago_Conf(UserId,Sponsor_Id,Public_Key,Acces_Token)
                        select UserId,Sponsor_Id,Public_Key,Acces_Token from [SistemaVentas].dbo.MercadoPago_Conf;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MercadoPago_Conf OFF
                        -- MercadoPago_Sucursal
                        select * from [SistemaVentasNuevaVersion].dbo.MercadoPago_Sucursal;
                        select * from [SistemaVentas].dbo.MercadoPago_Sucursal;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MercadoPago_Sucursal ON
                        insert into [SistemaVentasNuevaVersion].dbo.MercadoPago_Sucursal(id,Sucursal,Identificador)
                        select id,Sucursal,Identificador from [SistemaVentas].dbo.MercadoPago_Sucursal;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MercadoPago_Sucursal OFF
                        -- Mesas
                        select * from [SistemaVentasNuevaVersion].dbo.Mesas;
                        select * from [SistemaVentas].dbo.Mesas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Mesas ON
                        insert into [SistemaVentasNuevaVersion].dbo.Mesas(idMesa,nombreMesa,idTicket,estatus)
                        select idMesa,nombreMesa,idTicket,estatus from [SistemaVentas].dbo.Mesas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Mesas OFF
                        -- MovimientosCaja
                        select * from [SistemaVentasNuevaVersion].dbo.MovimientosCaja;
                        select * from [SistemaVentas].dbo.MovimientosCaja;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MovimientosCaja ON
                        insert into [SistemaVentasNuevaVersion].dbo.MovimientosCaja(IdMovimiento,IdCaja,Fecha,Movimiento,Efectivo,IdUsuario)
                        select IdMovimiento,IdCaja,Fecha,Movimiento,Efectivo,IdUsuario from [SistemaVentas].dbo.MovimientosCaja;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MovimientosCaja OFF
                ");

                // Third batch. Productos and Ticket copy IdProducto and IdTicket without
                // IDENTITY_INSERT. Usuarios is truncated before its copy, so existing target users
                // are replaced rather than added to; TRUNCATE also resets the identity seed, and
                // the IdUsuario values are copied explicitly. In Ventas, a NULL Efectivo or
                // Tarjeta becomes 0: a sale with Efectivo NULL and Tarjeta 120 lands as 0 and 120,
                // while MercadoPago and Transferencia keep their NULLs. The closing DELETE removes
                // every Recetas row whose IdProducto exists in the target Productos, which was
                // filled earlier in this batch.
                db.Database.ExecuteSqlRaw(@"
                        -- MovimientosInventario
                        select * from [SistemaVentasNuevaVersion].dbo.MovimientosInventario;
                        select * from [SistemaVentas].dbo.MovimientosInventario;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MovimientosInventario ON
                        insert into [SistemaVentasNuevaVersion].dbo.MovimientosInventario(IdProducto,NomUsuario,Movimiento,FechaMovimiento,Cantidad)
                        select IdProducto,NomUsuario,Movimiento,FechaMovimiento,Cantidad from [SistemaVentas].dbo.MovimientosInventario;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.MovimientosInventario OFF
                        -- Negocio
                        select * from [SistemaVentasNuevaVersion].dbo.Negocio;
                        select * from [SistemaVentas].dbo.Negocio;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Negocio ON
                        insert into [SistemaVentasNuevaVersion].dbo.Negocio(Nombre,FechaInstalacion,Licencia,TipoLicencia,FechaInicio,FechaCierre,Estatus,Equipos,IdNegocioOnline,sincronizar)
                        select Nombre,FechaInstalacion,Licencia,TipoLicencia,FechaInicio,FechaCierre,Estatus,Equipos,IdNegocioOnline,sincronizar from [SistemaVentas].dbo.Negocio;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Negocio OFF
                        -- Pagos
                        select * from [SistemaVentasNuevaVersion].dbo.Pagos;
                        select * from [SistemaVentas].dbo.Pagos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Pagos ON
                        insert into [SistemaVentasNuevaVersion].dbo.Pagos(IdPago,NomUsuario,Proveedor,FechaPago,CantidadArticulos,TotalPago,Pagode)
                        select IdPago,NomUsuario,Proveedor,FechaPago,CantidadArticulos,TotalPago,Pagode from [SistemaVentas].dbo.Pagos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Pagos OFF
                        -- PagoServiciosSivetel
                        select * from [SistemaVentasNuevaVersion].dbo.PagoServiciosSivetel;
                        select * from [SistemaVentas].dbo.PagoServiciosSivetel;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.PagoServiciosSivetel ON
                        insert into [SistemaVentasNuevaVersion].dbo.PagoServiciosSivetel(ticket,requestId,fecha,referencia,folio,monto,cargo,producto,saldofinal,exitosa,mensaje)
                        select ticket,requestId,fecha,referencia,folio,monto,cargo,producto,saldofinal,exitosa,mensaje from [SistemaVentas].dbo.PagoServiciosSivetel;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.PagoServiciosSivetel OFF
                        -- Producto_Grupo
                        select * from [SistemaVentasNuevaVersion].dbo.Producto_Grupo;
                        select * from [SistemaVentas].dbo.Producto_Grupo;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Producto_Grupo ON
                        insert into [SistemaVentasNuevaVersion].dbo.Producto_Grupo(id,idProducto,idGrupo)
                        select id,idProducto,idGrupo from [SistemaVentas].dbo.Producto_Grupo;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Producto_Grupo OFF
                        -- Productos
                        select * from [SistemaVentasNuevaVersion].dbo.Productos;
                        select * from [SistemaVentas].dbo.Productos;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Productos ON
                        insert into [SistemaVentasNuevaVersion].dbo.Productos(IdProducto,Nombre,Descripcion,Marca,Precio,Existencia,Subproducto,Costo,Inventario,Gramaje,caducidades,inventario_max,inventario_min,Venta_Individual,Producto_Secundario)
                        select IdProducto,Nombre,Descripcion,Marca,Precio,Existencia,Subproducto,Costo,Inventario,Gramaje,caducidades,inventario_max,inventario_min,Venta_Individual,Producto_Secundario from [SistemaVentas].dbo.Productos;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Productos OFF
                        -- RecargasSivetel
                        select * from [SistemaVentasNuevaVersion].dbo.RecargasSivetel;
                        select * from [SistemaVentas].dbo.RecargasSivetel;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.RecargasSivetel ON
                        insert into [SistemaVentasNuevaVersion].dbo.RecargasSivetel(ticket,requestId,fecha,referencia,folio,monto,cargo,producto,saldofinal,exitosa,mensaje)
                        select ticket,requestId,fecha,referencia,folio,monto,cargo,producto,saldofinal,exitosa,mensaje from [SistemaVentas].dbo.RecargasSivetel;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.RecargasSivetel OFF
                        -- Recetas
                        select * from [SistemaVentasNuevaVersion].dbo.Recetas;
                        select * from [SistemaVentas].dbo.Recetas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Recetas ON
                        insert into [SistemaVentasNuevaVersion].dbo.Recetas(IdReceta,IdProducto,Nombre,Descripcion,Precio)
                        select IdReceta,IdProducto,Nombre,Descripcion,Precio from [SistemaVentas].dbo.Recetas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Recetas OFF

                        -- Reembolsos
                        select * from [SistemaVentasNuevaVersion].dbo.Reembolsos;
                        select * from [SistemaVentas].dbo.Reembolsos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Reembolsos ON
                        insert into [SistemaVentasNuevaVersion].dbo.Reembolsos(Id,FechaRegistro,IdUsuario,IdTicket,IdProducto,Precio,Descuento,Cantidad,Total)
                        select Id,FechaRegistro,IdUsuario,IdTicket,IdProducto,Precio,Descuento,Cantidad,Total from [SistemaVentas].dbo.Reembolsos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Reembolsos OFF

                        -- Sivetel
                        select * from [SistemaVentasNuevaVersion].dbo.Sivetel;
                        select * from [SistemaVentas].dbo.Sivetel;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Sivetel ON
                        insert into [SistemaVentasNuevaVersion].dbo.Sivetel(cuenta,usuario,pass)
                        select cuenta,usuario,pass from [SistemaVentas].dbo.Sivetel;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Sivetel OFF

                        -- StatusTicket
                        select * from [SistemaVentasNuevaVersion].dbo.StatusTicket;
                        select * from [SistemaVentas].dbo.StatusTicket;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.StatusTicket ON
                        insert into [SistemaVentasNuevaVersion].dbo.StatusTicket(id,IdTicket,Estatus)
                        select id,IdTicket,Estatus from [SistemaVentas].dbo.StatusTicket;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.StatusTicket OFF
                        -- subgrupos
                        select * from [SistemaVentasNuevaVersion].dbo.subgrupos;
                        select * from [SistemaVentas].dbo.subgrupos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.subgrupos ON
                        insert into [SistemaVentasNuevaVersion].dbo.subgrupos(idSubgrupos,idGrupo,subgrupo)
                        select idSubgrupos,idGrupo,subgrupo from [SistemaVentas].dbo.subgrupos;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.subgrupos OFF
                        -- Ticket
                        select * from [SistemaVentasNuevaVersion].dbo.Ticket;
                        select * from [SistemaVentas].dbo.Ticket;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Ticket ON
                        insert into [SistemaVentasNuevaVersion].dbo.Ticket(IdTicket,IdProducto,NombreProducto,Cantidad,Precio,Descuento,Total)
                        select IdTicket,IdProducto,NombreProducto,Cantidad,Precio,Descuento,Total from [SistemaVentas].dbo.Ticket;
                        -- SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Ticket OFF
                        -- Usuarios
                        select * from [SistemaVentasNuevaVersion].dbo.Usuarios;
                        select * from [SistemaVentas].dbo.Usuarios;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Usuarios ON
                        truncate table [SistemaVentasNuevaVersion].dbo.Usuarios;
                        insert into [SistemaVentasNuevaVersion].dbo.Usuarios(IdUsuario,NomUsuario,Usuario,Perfil,Contrasena,Activo)
                        select IdUsuario,NomUsuario,Usuario,Perfil,Contrasena,Activo from [SistemaVentas].dbo.Usuarios;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Usuarios OFF
                        -- Ventas
                        select * from [SistemaVentasNuevaVersion].dbo.Ventas;
                        select * from [SistemaVentas].dbo.Ventas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Ventas ON
                        insert into [SistemaVentasNuevaVersion].dbo.Ventas(IdVenta,IdUsuario,IdTicket,Fecha,TotalVenta,Efectivo,Tarjeta,MercadoPago,Transferencia)
                        select IdVenta,IdUsuario,IdTicket,Fecha,TotalVenta,CASE WHEN Efectivo IS NULL THEN 0 ELSE Efectivo END as Efectivo, CASE WHEN Tarjeta IS NULL THEN 0 ELSE Tarjeta END as Tarjeta,MercadoPago,Transferencia from [SistemaVentas].dbo.Ventas;
                        SET IDENTITY_INSERT [SistemaVentasNuevaVersion].dbo.Ventas OFF

                        Delete from SistemaVentasNuevaVersion.dbo.Recetas where IdProducto in (Select IdProducto from SistemaVentasNuevaVersion.dbo.Productos );
                ");
            }
        }
    }
}
