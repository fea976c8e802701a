using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.Domain.SistemaVentas.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SistemaVentasContext))]
    [Migration("20230601120000_TablasSincronizacionYConfiguracion")]
    public partial class TablasSincronizacionYConfiguracion : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // What the code reads and writes beyond the first two migrations: the sync queues, the
            // customers, the expense concepts and the general configuration; the new columns of
            // Productos, Ventas and Pagos; VentaNegativa in ConsProductos (and so in the temporary
            // table of ConsProductosFiltro, which takes its rows); and ConsProductosFiltroParametros,
            // the rows of ConsProductosFiltro for one code. Descuentos gains its group and
            // ConsDescuentos returns it; Importes gains the key that the model gives it.
            migrationBuilder.Sql(@"
						USE [SistemaVentasNuevaVersion]
						GO
						CREATE TABLE [dbo].[SyncCancelaciones](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdCancelacion] [bigint] NOT NULL,
							[Actualizar] [bit] NOT NULL)
						GO
						CREATE TABLE [dbo].[SyncReembolsos](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdReembolso] [bigint] NOT NULL,
							[Actualizar] [bit] NOT NULL)
						GO
						CREATE TABLE [dbo].[SyncRecetas](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdReceta] [int] NOT NULL,
							[Actualizar] [bit] NOT NULL)
						GO
						CREATE TABLE [dbo].[SyncDetalleRecetas](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdDetalleReceta] [int] NOT NULL,
							[Actualizar] [bit] NOT NULL)
						GO
						CREATE TABLE [dbo].[SyncCaducidades](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdCaducidades] [int] NOT NULL,
							[Actualizar] [bit] NOT NULL)
						GO
						CREATE TABLE [dbo].[SyncAlertaCaducidades](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdAlertaCaducidades] [int] NOT NULL,
							[Actualizar] [bit] NOT NULL)
						GO
						CREATE TABLE [dbo].[SyncMovimientosInventario](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[IdProducto] [nvarchar](max) NULL,
							[FechaMovimiento] [datetime2] NOT NULL,
							[Actualizar] [bit] NULL)
						GO
						CREATE TABLE [dbo].[Clientes](
							[IdCliente] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[Nombres] [nvarchar](50) NOT NULL,
							[ApellidoPaterno] [nvarchar](50) NOT NULL,
							[ApellidoMaterno] [nvarchar](50) NULL,
							[Correo] [nvarchar](max) NULL,
							[Celular] [nvarchar](10) NOT NULL,
							[CantidadTransacciones] [int] NOT NULL DEFAULT 0,
							[FechaUltimaVisita] [datetime2] NOT NULL)
						GO
						CREATE TABLE [dbo].[ConceptosGasto](
							[IdConcepto] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[NombreConcepto] [nvarchar](max) NULL)
						GO
						CREATE TABLE [dbo].[ConfiguracionGenerals](
							[IdConfiguracion] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
							[NumeroMesas] [int] NOT NULL,
							[Encabezado] [nvarchar](500) NULL,
							[PieDePagina] [nvarchar](500) NULL,
							[TamanioImpresora] [int] NOT NULL,
							[ComisionRecarga] [float] NOT NULL,
							[ComisionServicios] [float] NOT NULL,
							[ImprimirCopia] [bit] NOT NULL,
							[ImprimirTicket] [bit] NOT NULL,
							[IpServidor] [nvarchar](16) NULL,
							[Comision] [float] NOT NULL,
							[UsaComision] [bit] NOT NULL,
							[DescuentoApertura] [bit] NOT NULL,
							[MontoDescuentoApertura] [float] NOT NULL,
							[PorcentajeValorPuntos] [float] NOT NULL,
							[AperturaCajon] [bit] NOT NULL,
							[UsarBascula] [bit] NOT NULL,
							[COM] [nvarchar](max) NULL DEFAULT 'COM1',
							[BauRate] [int] NOT NULL DEFAULT 9600)
						GO
						ALTER TABLE [dbo].[Productos] ADD [VentaNegativa] [bit] NULL DEFAULT 0 WITH VALUES
						GO
						ALTER TABLE [dbo].[Descuentos] ADD [IdGrupo] [int] NOT NULL DEFAULT 0
						GO
						ALTER TABLE [dbo].[Importes] ADD [Id] [bigint] IDENTITY(1,1) NOT NULL CONSTRAINT [PK__Importes] PRIMARY KEY
						GO
						ALTER   procedure [dbo].[ConsDescuentos]
							as
								Select Descuentos.IdDescuento as 'ID', Descuentos.IdProducto as 'Codigo', Productos.Nombre as 'Producto', Descuentos.FechaInicio as 'Inicia', Descuentos.FechaFin as 'Termina', Descuentos.TipoDescuento, Descuentos.Descuento, isnull(Descuentos.Piezas, 0) as 'Piezas', Descuentos.IdGrupo from Descuentos 
								Inner join Productos on Descuentos.IdProducto = Productos.IdProducto
						GO
						ALTER TABLE [dbo].[Ventas] ADD [Puntos] [float] NOT NULL DEFAULT 0, [IdCliente] [int] NOT NULL DEFAULT 0
						GO
						ALTER TABLE [dbo].[Pagos] ADD [fkIdConcepto] [int] NOT NULL DEFAULT 0, [idTicket] [bigint] NOT NULL DEFAULT 0
						GO
						ALTER   procedure [dbo].[ConsProductos]
							as
							select Id, IdProducto,Nombre, Descripcion, Marca, Precio,
								case when caducidades = 1 then 
									(case when (select count(Existencia) from Caducidades c where c.IdProducto = p.IdProducto) > 0 
									then (select sum(Existencia) from Caducidades c where c.IdProducto = p.IdProducto) 
									else 0 end)
								else p.Existencia end as 'Existencia',
								Subproducto,Costo,Inventario,Gramaje,caducidades,inventario_max, inventario_min,Venta_Individual, Producto_Secundario, VentaNegativa
									from Productos p
						GO
						ALTER    procedure [dbo].[ConsProductosFiltro]
															as
																	drop table if EXISTS #tempProductos;
																	drop table if EXISTS #tempProductosFiltro;
																	create table #tempProductos (
																		Id bigint NOT NULL ,
																		IdProducto varchar(100) unique NOT NULL,
																		Nombre varchar(100) NOT NULL,
																		Descripcion varchar(20) NULL,
																		Marca varchar(20) NULL,
																		Precio float NOT NULL,
																		Existencia numeric(15, 3) NOT NULL,
																		Subproducto varchar(100) NULL,
																		Costo float NULL,
																		Inventario bit NULL,
																		Gramaje bit NULL,
																		caducidades bit NOT NULL,
																		inventario_max int NULL,
																		inventario_min int NULL,
																		Venta_Individual bit NULL,
																		Producto_Secundario varchar(100) NULL,
																		VentaNegativa bit NULL);

																		insert into #tempProductos exec ConsProductos;

																		create table #tempProductosFiltro(
																			IdProducto varchar(100) unique NOT NULL,
																			Nombre varchar(100) NOT NULL,
																			Precio float NOT NULL,
																			Existencia numeric(15, 3) Default 0);
																		insert into #tempProductosFiltro select IdProducto,Nombre,Precio,Existencia from #tempProductos;
																		insert into #tempProductosFiltro select r.IdProducto,r.Nombre,r.Precio,min(round((p.Existencia/dr.Cantidad),2)) as Existencia from Recetas r 
																													inner join DetalleRecetas dr on r.IdReceta = dr.IdReceta 
																												inner join Productos p on p.IdProducto = dr.SubProducto group by r.IdProducto,r.Nombre,r.Precio;
																		select * from #tempProductosFiltro order by Nombre;
						GO
						CREATE    procedure [dbo].[ConsProductosFiltroParametros]
						@id varchar(100)
															as
																	drop table if EXISTS #tempProductos;
																	drop table if EXISTS #tempProductosFiltro;
																	create table #tempProductos (
																		Id bigint NOT NULL ,
																		IdProducto varchar(100) unique NOT NULL,
																		Nombre varchar(100) NOT NULL,
																		Descripcion varchar(20) NULL,
																		Marca varchar(20) NULL,
																		Precio float NOT NULL,
																		Existencia numeric(15, 3) NOT NULL,
																		Subproducto varchar(100) NULL,
																		Costo float NULL,
																		Inventario bit NULL,
																		Gramaje bit NULL,
																		caducidades bit NOT NULL,
																		inventario_max int NULL,
																		inventario_min int NULL,
																		Venta_Individual bit NULL,
																		Producto_Secundario varchar(100) NULL,
																		VentaNegativa bit NULL);

																		insert into #tempProductos exec ConsProductos;

																		create table #tempProductosFiltro(
																			IdProducto varchar(100) unique NOT NULL,
																			Nombre varchar(100) NOT NULL,
																			Precio float NOT NULL,
																			Existencia numeric(15, 3) Default 0);
																		insert into #tempProductosFiltro select IdProducto,Nombre,Precio,Existencia from #tempProductos;
																		insert into #tempProductosFiltro select r.IdProducto,r.Nombre,r.Precio,min(round((p.Existencia/dr.Cantidad),2)) as Existencia from Recetas r 
																													inner join DetalleRecetas dr on r.IdReceta = dr.IdReceta 
																												inner join Productos p on p.IdProducto = dr.SubProducto group by r.IdProducto,r.Nombre,r.Precio;
																		select * from #tempProductosFiltro where IdProducto = @id;
						GO
            ", suppressTransaction: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
