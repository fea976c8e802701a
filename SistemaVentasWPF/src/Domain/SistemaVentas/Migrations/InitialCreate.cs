/*
 * Builds the whole initial SQL Server schema for the sales database in one migration step. Up
 * passes a single raw script to migrationBuilder.Sql, and Down is empty, so reverting this
 * migration drops nothing. The script creates the tables, then a view that merges ticket lines
 * with cancellation and refund rows labelled by movement type. It then adds column defaults,
 * foreign keys, stored procedures, two insert triggers and a column description, and seeds one
 * Usuarios row. The attributes bind the migration to SistemaVentasContext and give EF Core the id
 * it records in its history table once Up succeeds.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.Domain.SistemaVentas.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SistemaVentasContext))]
    [Migration("20221011214655_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Objects are created in dependency order: tables first, so the view, procedures and
            // triggers that name them can compile. ConsProductosFiltro loads the output of
            // ConsProductos through INSERT...EXEC, so its temp-table columns must keep matching
            // that SELECT list in count and order. In that filter, a recipe's stock is its
            // smallest ingredient ratio: stocks 10 and 5 against quantities 3 and 1 give
            // round(10/3,2)=3.33 and 5, so the recipe shows 3.33. ConsProductos takes stock for
            // products with caducidades=1 from the sum of their Caducidades rows, or 0 when there
            // are none.
            migrationBuilder.Sql(@"
                    
						USE [SistemaVentasNuevaVersion]
						GO
						/****** Object:  Table [dbo].[Cancelaciones]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Cancelaciones](
							[Id] [int] IDENTITY(1,1) NOT NULL,
							[FechaRegistro] [datetime] NULL,
							[IdUsuario] [varchar](50) NULL,
							[IdTicket] [bigint] NULL,
							[IdProducto] [varchar](100) NULL,
							[Precio] [float] NULL,
							[Descuento] [float] NULL,
							[Cantidad] [numeric](15, 3) NULL,
							[Total] [float] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Reembolsos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Reembolsos](
							[Id] [int] IDENTITY(1,1) NOT NULL,
							[FechaRegistro] [datetime] NULL,
							[IdUsuario] [varchar](50) NULL,
							[IdTicket] [bigint] NULL,
							[IdProducto] [varchar](100) NULL,
							[Precio] [float] NULL,
							[Descuento] [float] NULL,
							[Cantidad] [numeric](15, 3) NULL,
							[Total] [float] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Ticket]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Ticket](
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
							[IdTicket] [int] NOT NULL,
							[IdProducto] [varchar](100) NULL,
							[NombreProducto] [varchar](100) NOT NULL,
							[Cantidad] [numeric](18, 3) NOT NULL,
							[Precio] [float] NOT NULL,
							[Descuento] [float] NOT NULL,
							[Total] [float] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Productos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Productos](
							[IdProducto] [varchar](100) NOT NULL,
							[Nombre] [varchar](100) NOT NULL,
							[Descripcion] [varchar](20) NULL,
							[Marca] [varchar](20) NULL,
							[Precio] [float] NOT NULL,
							[Existencia] [numeric](15, 3) NOT NULL,
							[Subproducto] [varchar](100) NULL,
							[Costo] [float] NULL,
							[Inventario] [bit] NULL,
							[Gramaje] [bit] NULL,
							[caducidades] [bit] NOT NULL,
							[inventario_max] [int] NULL,
							[inventario_min] [int] NULL,
							[Venta_Individual] [bit] NULL,
							[Producto_Secundario] [varchar](100) NULL,
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY],
						UNIQUE NONCLUSTERED 
						(
							[IdProducto] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Recetas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Recetas](
							[IdReceta] [int] IDENTITY(1,1) NOT NULL,
							[IdProducto] [varchar](100) NOT NULL,
							[Nombre] [varchar](30) NULL,
							[Descripcion] [varchar](20) NULL,
							[Precio] [float] NOT NULL
						) ON [PRIMARY]
						GO
						/****** Object:  View [dbo].[Ticket_Cancelaciones_Reembolsos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO

						create   VIEW [dbo].[Ticket_Cancelaciones_Reembolsos]
							as
								select IdTicket, IdProducto as 'Codigo', nombreproducto as 'Nombre', Cantidad, precio, descuento,total, 'Venta' as Movimiento from Ticket
								union all
								select can.IdTicket, can.IdProducto as 'Codigo', pro.nombre as 'Nombre', can.Cantidad, can.precio, can.descuento,can.total, 'Cancelacion' as Movimiento from Cancelaciones can inner join
								Productos pro on can.IdProducto = pro.IdProducto
								union all
								select can.IdTicket, can.IdProducto as 'Codigo', pro.Nombre as 'Nombre', can.Cantidad, can.precio, can.descuento,can.total, 'Cancelacion' as Movimiento from Cancelaciones can inner join
								Recetas pro on can.IdProducto = pro.IdProducto
								union all
								select can.IdTicket, can.IdProducto as 'Codigo', pro.nombre as 'Nombre', can.Cantidad, can.precio, can.descuento,can.total, 'Reembolso' as Movimiento from Reembolsos can inner join
								Productos pro on can.IdProducto = pro.IdProducto
								union all
								select can.IdTicket, can.IdProducto as 'Codigo', pro.Nombre as 'Nombre', can.Cantidad, can.precio, can.descuento,can.total, 'Reembolso' as Movimiento from Reembolsos can inner join
								Recetas pro on can.IdProducto = pro.IdProducto

						GO
						
						/****** Object:  Table [dbo].[AlertaCaducidad]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[AlertaCaducidad](
							[id] [int] IDENTITY(1,1) NOT NULL,
							[IdProducto] [varchar](100) NULL,
							[Dias] [int] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Caducidades]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Caducidades](
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
							[Lote] [varchar](15) NULL,
							[FechaCaducidad] [datetime] NULL,
							[Existencia] [numeric](15, 3) NOT NULL,
							[IdProducto] [varchar](100) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Caja]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Caja](
							[IdCaja] [bigint] IDENTITY(1,1) NOT NULL,
							[Estatus] [bit] NOT NULL,
							[FechaApertura] [datetime] NOT NULL,
							[FechaCierre] [datetime] NULL,
							[IdUsuario] [bigint] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdCaja] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Conteos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Conteos](
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
							[IdConteo] [bigint] NOT NULL,
							[NomUsuario] [varchar](50) NULL,
							[FechaConteo] [datetime] NOT NULL,
							[FechaRegistro] [datetime] NOT NULL,
							[iteracion] [int] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Costos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Costos](
							[idCosto] [bigint] IDENTITY(1,1) NOT NULL,
							[idProducto] [bigint] NULL,
							[Costo] [float] NOT NULL,
							[created_at] [datetime] NOT NULL,
							[updated_at] [datetime] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[idCosto] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[DB_Errores]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[DB_Errores](
							[ErrorID] [int] IDENTITY(1,1) NOT NULL,
							[UserName] [varchar](100) NULL,
							[ErrorNumber] [int] NULL,
							[ErrorState] [int] NULL,
							[ErrorSeverity] [int] NULL,
							[ErrorLine] [int] NULL,
							[ErrorProcedure] [varchar](max) NULL,
							[ErrorMessage] [varchar](max) NULL,
							[ErrorDateTime] [datetime] NULL
						) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Descuentos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Descuentos](
							[IdDescuento] [int] IDENTITY(1,1) NOT NULL,
							[IdProducto] [varchar](100) NULL,
							[FechaInicio] [datetime] NOT NULL,
							[FechaFin] [datetime] NOT NULL,
							[TipoDescuento] [int] NOT NULL,
							[Piezas] [int] NULL,
							[Descuento] [float] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdDescuento] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[detalleConteo]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[detalleConteo](
							[IdDetalleConteo] [bigint] IDENTITY(1,1) NOT NULL,
							[IdConteo] [bigint] NOT NULL,
							[IdProducto] [varchar](100) NULL,
							[Cantidad] [int] NOT NULL,
							[Conteo] [int] NOT NULL,
							[Diferencia] [int] NOT NULL,
							[Comentarios] [varchar](250) NULL,
							[iteracion] [int] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdDetalleConteo] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[DetalleRecetas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[DetalleRecetas](
							[IdDetalleReceta] [int] IDENTITY(1,1) NOT NULL,
							[IdReceta] [int] NOT NULL,
							[SubProducto] [varchar](100) NULL,
							[Cantidad] [numeric](15, 3) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdDetalleReceta] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Equipos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Equipos](
							[id] [int] IDENTITY(1,1) NOT NULL,
							[MAC] [varchar](50) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Grupos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Grupos](
							[idGrupo] [int] IDENTITY(1,1) NOT NULL,
							[Grupo] [varchar](60) NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[idGrupo] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Importes]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Importes](
							[IdProducto] [varchar](100) NOT NULL,
							[IdTicket] [bigint] NOT NULL,
							[Cantidad] [numeric](18, 0) NOT NULL,
							[Precio] [float] NOT NULL,
							[Total] [float] NOT NULL
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[MercadoPago_Cajas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[MercadoPago_Cajas](
							[id] [int] NULL,
							[Caja] [varchar](30) NULL,
							[Identificador] [varchar](30) NULL,
							[MAC] [varchar](50) NULL,
						UNIQUE NONCLUSTERED 
						(
							[Caja] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[MercadoPago_Conf]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[MercadoPago_Conf](
							[UserId] [int] NULL,
							[Sponsor_Id] [int] NULL,
							[Public_Key] [varchar](150) NULL,
							[Acces_Token] [varchar](150) NULL
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[MercadoPago_Sucursal]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[MercadoPago_Sucursal](
							[id] [int] NULL,
							[Sucursal] [varchar](30) NULL,
							[Identificador] [varchar](30) NULL
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Mesas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Mesas](
							[idMesa] [bigint] IDENTITY(1,1) NOT NULL,
							[nombreMesa] [varchar](10) NOT NULL,
							[idTicket] [int] NOT NULL,
							[estatus] [bit] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[idMesa] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[MovimientosCaja]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[MovimientosCaja](
							[IdMovimiento] [bigint] IDENTITY(1,1) NOT NULL,
							[IdCaja] [bigint] NULL,
							[Fecha] [datetime] NOT NULL,
							[Movimiento] [int] NOT NULL,
							[Efectivo] [float] NULL,
							[IdUsuario] [bigint] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdMovimiento] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[MovimientosInventario]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[MovimientosInventario](
							[IdProducto] [varchar](100) NULL,
							[NomUsuario] [varchar](20) NOT NULL,
							[Movimiento] [int] NOT NULL,
							[FechaMovimiento] [datetime] NOT NULL,
							[Cantidad] [numeric](15, 3) NOT NULL
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Negocio]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Negocio](
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
							[Nombre] [varchar](50) NOT NULL,
							[FechaInstalacion] [datetime] NULL,
							[Licencia] [varchar](50) NULL,
							[TipoLicencia] [int] NULL,
							[FechaInicio] [datetime] NOT NULL,
							[FechaCierre] [datetime] NOT NULL,
							[Estatus] [bit] NOT NULL,
							[Equipos] [int] NULL,
							[IdNegocioOnline] [int] NULL,
							[sincronizar] [bit] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Pagos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Pagos](
							[IdPago] [int] IDENTITY(1,1) NOT NULL,
							[NomUsuario] [varchar](50) NULL,
							[Proveedor] [varchar](50) NULL,
							[FechaPago] [datetime] NOT NULL,
							[CantidadArticulos] [numeric](18, 3) NULL,
							[TotalPago] [float] NOT NULL,
							[Pagode] [int] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdPago] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[PagoServiciosSivetel]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[PagoServiciosSivetel](
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
							[ticket] [bigint] NULL,
							[requestId] [varchar](50) NULL,
							[fecha] [datetime] NULL,
							[referencia] [varchar](50) NULL,
							[folio] [varchar](50) NULL,
							[monto] [float] NULL,
							[cargo] [float] NULL,
							[abono] [float] NULL,
							[producto] [varchar](10) NULL,
							[saldofinal] [float] NULL,
							[exitosa] [bit] NULL,
							[mensaje] [varchar](200) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Producto_Grupo]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Producto_Grupo](
							[id] [int] IDENTITY(1,1) NOT NULL,
							[idProducto] [varchar](100) NULL,
							[idGrupo] [int] NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[ProductosOld]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[ProductosOld](
							[IdProducto] [bigint] NOT NULL,
							[Nombre] [varchar](100) NOT NULL,
							[Descripcion] [varchar](20) NULL,
							[Marca] [varchar](20) NULL,
							[Precio] [float] NOT NULL,
							[Existencia] [numeric](15, 3) NOT NULL,
							[Subproducto] [bigint] NULL,
							[Costo] [float] NULL,
							[Inventario] [bit] NULL,
							[Gramaje] [bit] NULL,
							[caducidades] [bit] NOT NULL,
							[inventario_max] [int] NULL,
							[inventario_min] [int] NULL,
							[Venta_Individual] [bit] NULL,
							[Producto_Secundario] [bigint] NULL,
						UNIQUE NONCLUSTERED 
						(
							[IdProducto] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[RecargasSivetel]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[RecargasSivetel](
							[Id] [bigint] IDENTITY(1,1) NOT NULL,
							[ticket] [bigint] NULL,
							[requestId] [varchar](50) NULL,
							[fecha] [datetime] NULL,
							[referencia] [varchar](50) NULL,
							[folio] [varchar](50) NULL,
							[monto] [float] NULL,
							[cargo] [float] NULL,
							[abono] [float] NULL,
							[producto] [varchar](10) NULL,
							[saldofinal] [float] NULL,
							[exitosa] [bit] NULL,
							[mensaje] [varchar](200) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Sivetel]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Sivetel](
							[Id] [int] IDENTITY(1,1) NOT NULL,
							[cuenta] [varchar](50) NULL,
							[usuario] [varchar](50) NULL,
							[pass] [varchar](50) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[Id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[StatusTicket]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[StatusTicket](
							[id] [int] IDENTITY(1,1) NOT NULL,
							[IdTicket] [int] NOT NULL,
							[Estatus] [varchar](20) NULL,
						PRIMARY KEY CLUSTERED 
						(
							[id] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[subgrupos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[subgrupos](
							[idSubgrupos] [int] IDENTITY(1,1) NOT NULL,
							[idGrupo] [int] NOT NULL,
							[subgrupo] [varchar](60) NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[idSubgrupos] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[SyncProductos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[SyncProductos](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL,
							[IdProducto] [varchar](100) NULL,
							[Actualizar] [bit] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdSync] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[SyncTickets]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[SyncTickets](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL,
							[IdTicket] [bigint] NULL,
							[IdProducto] [varchar](100) NULL,
							[Actualizar] [bit] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdSync] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[SyncVentas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[SyncVentas](
							[IdSync] [bigint] IDENTITY(1,1) NOT NULL,
							[IdVenta] [bigint] NULL,
							[Actualizar] [bit] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdSync] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Usuarios]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Usuarios](
							[IdUsuario] [int] IDENTITY(1,1) NOT NULL,
							[NomUsuario] [varchar](200) NOT NULL,
							[Usuario] [varchar](200) NOT NULL,
							[Perfil] [varchar](50) NOT NULL,
							[Contrasena] [varchar](200) NOT NULL,
							[Activo] [varchar](10) NOT NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdUsuario] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY],
						UNIQUE NONCLUSTERED 
						(
							[NomUsuario] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						/****** Object:  Table [dbo].[Ventas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE TABLE [dbo].[Ventas](
							[IdVenta] [int] IDENTITY(1,1) NOT NULL,
							[IdUsuario] [varchar](50) NULL,
							[IdTicket] [int] NOT NULL,
							[Fecha] [datetime] NOT NULL,
							[TotalVenta] [float] NULL,
							[Efectivo] [float] NULL,
							[Tarjeta] [float] NOT NULL,
							[MercadoPago] [bit] NULL,
							[Transferencia] [float] NULL,
						PRIMARY KEY CLUSTERED 
						(
							[IdVenta] ASC
						)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
						) ON [PRIMARY]
						GO
						ALTER TABLE [dbo].[Caducidades] ADD  DEFAULT ((0)) FOR [Existencia]
						GO
						ALTER TABLE [dbo].[Caja] ADD  DEFAULT ((0)) FOR [Estatus]
						GO
						ALTER TABLE [dbo].[Costos] ADD  DEFAULT ((0)) FOR [Costo]
						GO
						ALTER TABLE [dbo].[Costos] ADD  DEFAULT (getdate()) FOR [created_at]
						GO
						ALTER TABLE [dbo].[Costos] ADD  DEFAULT (getdate()) FOR [updated_at]
						GO
						ALTER TABLE [dbo].[Importes] ADD  DEFAULT ((0)) FOR [IdTicket]
						GO
						ALTER TABLE [dbo].[Mesas] ADD  DEFAULT ((1)) FOR [estatus]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((0)) FOR [Existencia]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((0)) FOR [Costo]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((1)) FOR [Inventario]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((0)) FOR [Gramaje]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((0)) FOR [caducidades]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((10)) FOR [inventario_max]
						GO
						ALTER TABLE [dbo].[ProductosOld] ADD  DEFAULT ((100)) FOR [inventario_min]
						GO
						ALTER TABLE [dbo].[SyncProductos] ADD  DEFAULT ((1)) FOR [Actualizar]
						GO
						ALTER TABLE [dbo].[SyncTickets] ADD  DEFAULT ((1)) FOR [Actualizar]
						GO
						ALTER TABLE [dbo].[SyncVentas] ADD  DEFAULT ((1)) FOR [Actualizar]
						GO
						ALTER TABLE [dbo].[Ventas] ADD  DEFAULT ((0)) FOR [MercadoPago]
						GO
						ALTER TABLE [dbo].[Ventas] ADD  DEFAULT ((0)) FOR [Transferencia]
						GO
						ALTER TABLE [dbo].[Costos]  WITH CHECK ADD FOREIGN KEY([idProducto])
						REFERENCES [dbo].[ProductosOld] ([IdProducto])
						GO
						ALTER TABLE [dbo].[Producto_Grupo]  WITH CHECK ADD  CONSTRAINT [FK_Grupo_GrupoProduct] FOREIGN KEY([idGrupo])
						REFERENCES [dbo].[Grupos] ([idGrupo])
						ON UPDATE CASCADE
						ON DELETE CASCADE
						GO
						ALTER TABLE [dbo].[Producto_Grupo] CHECK CONSTRAINT [FK_Grupo_GrupoProduct]
						GO
						ALTER TABLE [dbo].[subgrupos]  WITH CHECK ADD  CONSTRAINT [FK_subgrupos_grupos] FOREIGN KEY([idGrupo])
						REFERENCES [dbo].[Grupos] ([idGrupo])
						ON UPDATE CASCADE
						ON DELETE CASCADE
						GO
						ALTER TABLE [dbo].[subgrupos] CHECK CONSTRAINT [FK_subgrupos_grupos]
						GO
						/****** Object:  StoredProcedure [dbo].[ActInventario]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ActInventario]
										@IdProducto varchar(100) ,  @Cantidad int
									as
										update Productos set Existencia = @Cantidad where IdProducto = @IdProducto
						GO
						/****** Object:  StoredProcedure [dbo].[ActProductos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ActProductos]
										@id varchar(100), @Nom Varchar(100), @Desc varchar(20), @marca varchar(20), @precio float,@sub varchar(100),@cost float,@inv bit,@gram bit,@cad bit, @max int, @min int, @vntInd bit,@proSec varchar(100)
									as
										update Productos Set Nombre=@Nom,Descripcion=@Desc,Marca=@marca,Precio=@precio,Subproducto=@sub,Costo=@cost,Inventario=@inv,Gramaje=@gram,caducidades = @cad,inventario_max = @max, inventario_min=@min,Venta_Individual = @vntInd, Producto_Secundario = @proSec where IdProducto=@id
						GO
						/****** Object:  StoredProcedure [dbo].[ActReceta]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ActReceta]
										@idR int, @IdProducto varchar(100), @Nombre varchar(30),
										@Descripcion varchar(20), @Precio float
									as
										update Recetas set IdProducto = @IdProducto, Nombre = @Nombre, Descripcion = @Descripcion, Precio = @Precio where IdReceta = @idR
						GO
						/****** Object:  StoredProcedure [dbo].[ActUsuario]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ActUsuario]
						@id Numeric,@Nom Varchar(100), @usr varchar(20), @pass varchar(50), @per varchar(20), @act varchar(3)
						as
						update Usuarios Set NomUsuario=@Nom,Usuario=@usr,Contrasena=@pass,Perfil=@per,Activo=@act where IdUsuario=@id

						GO
						/****** Object:  StoredProcedure [dbo].[ActUsuariosPass]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ActUsuariosPass]
						@id Numeric,@Nom Varchar(100), @usr varchar(20), @per varchar(20), @act varchar(3)
						as
						update Usuarios Set NomUsuario=@Nom,Usuario=@usr,Perfil=@per,Activo=@act where IdUsuario=@id

						GO
						/****** Object:  StoredProcedure [dbo].[ConsDescuentos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						Create   procedure [dbo].[ConsDescuentos]
							as
								Select Descuentos.IdDescuento as 'ID', Descuentos.IdProducto as 'Codigo', Productos.Nombre as 'Producto', Descuentos.FechaInicio as 'Inicia', Descuentos.FechaFin as 'Termina', Descuentos.TipoDescuento, Descuentos.Descuento, Descuentos.Piezas from Descuentos 
								Inner join Productos on Descuentos.IdProducto = Productos.IdProducto
						GO
						/****** Object:  StoredProcedure [dbo].[consDetalleConteo]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[consDetalleConteo]
						@fecha  datetime, @ite int
						as
							select detalleConteo.IdProducto as 'Producto',Productos.Nombre, detalleConteo.Cantidad,detalleConteo.Conteo,detalleConteo.Diferencia,detalleConteo.Comentarios,detalleConteo.iteracion from detalleConteo 
							inner join Productos ON detalleConteo.IdProducto = Productos.IdProducto  where IdConteo in(
							select IdConteo from Conteos where FechaConteo = @fecha) and iteracion = @ite

						GO
						/****** Object:  StoredProcedure [dbo].[ConsDetalleReceta]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						create   procedure [dbo].[ConsDetalleReceta]
						@Receta int
						as
							select DetalleRecetas.IdReceta as 'Receta', DetalleRecetas.SubProducto as 'Producto', Productos.Nombre,DetalleRecetas.Cantidad, Productos.Existencia from DetalleRecetas 
							inner join
							Productos on DetalleRecetas.SubProducto = Productos.IdProducto where DetalleRecetas.IdReceta = @Receta

						GO
						/****** Object:  StoredProcedure [dbo].[ConsImportes]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ConsImportes]
									as
									select Importes.IdTicket as Ticket,Importes.IdProducto as Codigo,Productos.Nombre, Importes.Cantidad, Importes.Precio, Importes.Total from Importes inner join
									Productos on Importes.IdProducto = Productos.IdProducto where Cantidad > 0
						GO
						/****** Object:  StoredProcedure [dbo].[ConsMovimientos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ConsMovimientos]
										@id varchar(100)
									as
										select MovimientosInventario.IdProducto as 'Codigo',Productos.Nombre,NomUsuario as 'Usuario', FechaMovimiento as Fecha,Movimiento, MovimientosInventario.Cantidad
										from MovimientosInventario inner join Productos ON MovimientosInventario.IdProducto = Productos.IdProducto where MovimientosInventario.IdProducto=@id order by MovimientosInventario.FechaMovimiento desc
						GO
						/****** Object:  StoredProcedure [dbo].[ConsPago]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsPago]
						as
							Select IdPago as 'N',NomUsuario as 'Usuario', Proveedor,FechaPago as 'Fecha', CantidadArticulos as 'Cantidad',TotalPago as 'Total' from Pagos

						GO
						/****** Object:  StoredProcedure [dbo].[ConsPagoFiltro]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsPagoFiltro]
						@Fde datetime,@Fha datetime
						as
							Select IdPago as 'N',NomUsuario as 'Usuario', Proveedor,FechaPago as 'Fecha', CantidadArticulos as 'Cantidad',TotalPago as 'Total' from Pagos where FechaPago>=@Fde and FechaPago<=@Fha

						GO
						/****** Object:  StoredProcedure [dbo].[ConsProductos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						create   procedure [dbo].[ConsProductos]
							as
							select Id, IdProducto,Nombre, Descripcion, Marca, Precio,
								case when caducidades = 1 then 
									(case when (select count(Existencia) from Caducidades c where c.IdProducto = p.IdProducto) > 0 
									then (select sum(Existencia) from Caducidades c where c.IdProducto = p.IdProducto) 
									else 0 end)
								else p.Existencia end as 'Existencia',
								Subproducto,Costo,Inventario,Gramaje,caducidades,inventario_max, inventario_min,Venta_Individual, Producto_Secundario
									from Productos p
						GO
						/****** Object:  StoredProcedure [dbo].[ConsProductosFiltro]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE    procedure [dbo].[ConsProductosFiltro]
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
																		Producto_Secundario varchar(100) NULL);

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
						/****** Object:  StoredProcedure [dbo].[ConsProductosFiltroGrl]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						create   procedure [dbo].[ConsProductosFiltroGrl] 
						@nom varchar(50)
						as
							select IdProducto as Codigo, Nombre as 'Nombre de producto', Descripcion,Marca,Precio,Existencia,Subproducto,Costo,Inventario,Gramaje,caducidades,inventario_max as 'Max', inventario_min as 'Min',Venta_Individual as 'Venta individual', Producto_Secundario as 'Producto secundario'
							from Productos 
							where Nombre Like '%'+@nom+'%' or IdProducto Like '%'+@nom+'%'	
							order by IdProducto

						GO
						/****** Object:  StoredProcedure [dbo].[ConsProductosMasVendidos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsProductosMasVendidos]
						@fechIni datetime, @FechFinal datetime,@top int
						as
							select TOP (@top) NombreProducto as 'Producto',sum(cantidad) as 'Cantidad',sum(Total) as 'Total' from Ticket where NombreProducto in(
							select distinct(NombreProducto) from Ticket where IdTicket in (select IdTicket from Ventas where Fecha > @fechIni and Fecha < @FechFinal))
							and IdTicket in(select IdTicket from Ventas where Fecha > @fechIni and Fecha < @FechFinal) group by NombreProducto order by cantidad desc

						GO
						/****** Object:  StoredProcedure [dbo].[ConsProductosMenosVendidos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsProductosMenosVendidos]
						@fechIni datetime, @FechFinal datetime,@top int
						as
							select TOP (@top) NombreProducto as 'Producto',sum(cantidad) as 'Cantidad',sum(Total) as 'Total' from Ticket where NombreProducto in(
							select distinct(NombreProducto) from Ticket where IdTicket in (select IdTicket from Ventas where Fecha > @fechIni and Fecha < @FechFinal))
							and IdTicket in(select IdTicket from Ventas where Fecha > @fechIni and Fecha < @FechFinal) group by NombreProducto order by cantidad asc

						GO
						/****** Object:  StoredProcedure [dbo].[ConsProductosVendidos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO


						CREATE procedure [dbo].[ConsProductosVendidos]
						@fechIni datetime, @FechaFinal datetime
						as
							select Nombre as 'Producto', sum(cantidad) as Cantidad, sum(Total) as Total from Ticket_Cancelaciones_Reembolsos where Nombre in(
							select distinct(Nombre) from Ticket_Cancelaciones_Reembolsos where IdTicket in (select IdTicket from Ventas WHERE Fecha > @fechIni and Fecha < @FechaFinal))
							and IdTicket in (select IdTicket from Ventas WHERE Fecha > @fechIni and Fecha < @FechaFinal) group by Nombre
						GO
						/****** Object:  StoredProcedure [dbo].[ConsRecetas]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsRecetas]
						as
							select IdReceta as 'Receta',IdProducto as 'Codigo', Nombre, Descripcion as 'Descripcion', Precio from Recetas

						GO
						/****** Object:  StoredProcedure [dbo].[ConsTicket]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsTicket]
						@nTicket int
						as
							select IdProducto as 'Codigo', NombreProducto as 'Nombre', Cantidad,Precio,Descuento,Total from Ticket where IdTicket = @nTicket

						GO
						/****** Object:  StoredProcedure [dbo].[ConsUsuarios]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[ConsUsuarios]
						as
							select IdUsuario as 'N', NomUsuario as 'Nombre', Usuario, Perfil, Contrasena as 'Contrasena', Activo 
							from Usuarios

						GO
						/****** Object:  StoredProcedure [dbo].[CTicket]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[CTicket]
										@idTic int, @idPro varchar(100), @NomPro varchar(100),@Cant float, @Prec float, @Desc float, @Total float
									as
										if((select COUNT(IdTicket) from Ticket where IdTicket=@idTic)=0)
											Begin
												Insert Ticket values(@idTic,@idPro,@NomPro,@Cant,@Prec,@Desc,@Total)
												Insert StatusTicket values(@idTic,'Abierto')
												print 1
											END
										ELSE IF(select COUNT(IdTicket) from Ticket where IdTicket=@idTic)>0 
											BEGIN
												IF(select COUNT(IdProducto) from Ticket where IdTicket=@idTic and IdProducto=@idPro)>0
													BEGIN
														update Ticket set Cantidad=@Cant, Descuento=@Desc,Total=@Total where IdTicket=@idTic and IdProducto=@idPro
														print 2
													END		
												ELSE 
													BEGIN
														Insert Ticket values(@idTic,@idPro,@NomPro,@Cant,@Prec,@Desc,@Total)
														print 3
													END
												END
						GO
						/****** Object:  StoredProcedure [dbo].[EliminarProd]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[EliminarProd]
										@idTic int, @idPro varchar(100)
									as
										delete from Ticket where IdTicket = @idTic and IdProducto = @idPro
						GO
						/****** Object:  StoredProcedure [dbo].[EliminarTicket]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[EliminarTicket]
						@idTic int
						as
							delete from Ticket where IdTicket = @idTic
							delete from StatusTicket where IdTicket = @idTic

						GO
						/****** Object:  StoredProcedure [dbo].[FiltroDescuentos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[FiltroDescuentos]
										@id varchar(100)
									as
										Select Descuentos.IdProducto as 'Codigo', Productos.Nombre as 'Producto', Descuentos.FechaInicio as 'Inicia', Descuentos.FechaFin as 'Termina', Descuentos.TipoDescuento As 'Tipo de Descuento', Descuentos.Descuento, Descuentos.Piezas
										from Descuentos
										Inner join Productos on Descuentos.IdProducto = Productos.IdProducto where Descuentos.IdProducto = @id
						GO
						/****** Object:  StoredProcedure [dbo].[IngresarInventario]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[IngresarInventario]
										@id varchar(100), @NomUs Varchar(100), @Movimiento int, @fecha datetime, @cantidad numeric(15,3)
									as
										insert MovimientosInventario values(@id,@NomUs,@Movimiento,@fecha,@cantidad)
										update Productos set Existencia = @cantidad+(select Existencia from Productos where IdProducto= @id) where IdProducto = @id
										update Productos set Existencia = @cantidad+Existencia where IdProducto in (select IdProducto from Productos where SubProducto=@id)
						GO
						/****** Object:  StoredProcedure [dbo].[InsConteo]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[InsConteo]
										@IdProducto varchar(100) ,@IdUs varchar(50), @FechaRegistro datetime,@FechaConteo datetime, @Cantidad int,@Conteo int, @Diferencia int,@Comentarios varchar(250)
									as
										declare @IdConteo bigint;
										declare @iteracion int;
										if (select top(1) IdConteo from Conteos where FechaConteo<@FechaConteo order by IdConteo desc) != 0
											Begin
												set @IdConteo = (select top(1) IdConteo from Conteos where FechaConteo<@FechaConteo order by IdConteo desc) + 1			
											end	
										else
											begin
												set @IdConteo = 1	
											end

										exec ActInventario @IdProducto,@Conteo

										if (select count(IdConteo) from Conteos where IdConteo=@IdConteo)=0
											begin
												insert Conteos values(@IdConteo,@IdUs,@FechaConteo,@FechaRegistro,1)
												insert detalleConteo values(@IdConteo,@IdProducto,@Cantidad,@Conteo,@Diferencia,@Comentarios,1)
											end
										else
											begin					
												set @iteracion = (select top(1) iteracion from detalleConteo where IdConteo = @IdConteo order by iteracion desc) + 1
												insert Conteos values(@IdConteo,@IdUs,@FechaConteo,@FechaRegistro,@iteracion)
												insert detalleConteo values(@IdConteo,@IdProducto,@Cantidad,@Conteo,@Diferencia,@Comentarios,@iteracion)
											end
						GO
						/****** Object:  StoredProcedure [dbo].[InsertDescuento]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[InsertDescuento]
										@id varchar(100), @Inicio datetime, @Fin datetime, @tipo int, @Piezas int, @Desc float
									as
										insert Descuentos Values(@id,@Inicio,@Fin,@tipo,@Piezas,@Desc)
						GO
						/****** Object:  StoredProcedure [dbo].[InsPago]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						create   procedure [dbo].[InsPago]
						@IdUs varchar(50), @Prov varchar(50), @Fecha datetime, @Cantidad numeric, @Total float, @pag int
						as
							begin
								insert Pagos values(@IdUs,@Prov,@Fecha,@Cantidad,@Total,@pag);
							end;

						GO
						/****** Object:  StoredProcedure [dbo].[InsProductos]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[InsProductos]
										@id varchar(100), @Nom Varchar(100), @Desc varchar(20), @marca varchar(20), @precio float, @exis numeric(15,3),@sub varchar(100),@cost float,@inv bit,@gram bit,@cad bit, @max int, @min int, @vntInd bit,@proSec varchar(100)
									as
										insert Productos values(@id,@nom,@Desc,@marca,@precio,@exis,@sub,@cost,@inv,@gram,@cad, @max, @min, @vntInd,@proSec)
						GO
						/****** Object:  StoredProcedure [dbo].[InsUsuario]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[InsUsuario]
						@Nom Varchar(100), @usr varchar(20), @pass varchar(50), @per varchar(20), @act varchar(3)
						as
						insert Usuarios values(@nom,@usr,@per,@pass,@act)

						GO
						/****** Object:  StoredProcedure [dbo].[PagoImporte]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[PagoImporte]
										@pro varchar(100),@cant int,@tick bigint
									as
										update Importes set Cantidad = (select Cantidad from Importes where IdProducto=@pro and IdTicket=@tick)-@cant where IdProducto=@pro and IdTicket=@tick
										update Importes set Total= (select Cantidad from Importes where IdProducto=@pro and IdTicket=@tick)*(select Precio from Importes where IdProducto=@pro and IdTicket=@tick) where IdProducto=@pro and IdTicket=@tick
										update Productos set Existencia = (select Existencia from Productos where IdProducto=@pro)+@cant where IdProducto=@pro
						GO
						/****** Object:  StoredProcedure [dbo].[RegDetalleReceta]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[RegDetalleReceta]
										@IdReceta int, @IdProducto varchar(100),@cant numeric(15,3)
									as
										insert DetalleRecetas values(@IdReceta,@IdProducto,@cant)
						GO
						/****** Object:  StoredProcedure [dbo].[RegReceta]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER OFF
						GO

						create procedure [dbo].[RegReceta]
						@IdProducto varchar(100), @Nombre varchar(30),
							@Descripcion varchar(20) ,	
							@Precio float
						as
							insert Recetas values(@IdProducto,@Nombre,@Descripcion,@Precio)

						GO
						/****** Object:  StoredProcedure [dbo].[RegVenta]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[RegVenta]
							@us varchar(50),@tic int,@fec datetime, @vnt float, @efec float, @tarjeta float,@MP bit, @transferencia float
							as
								BEGIN TRANSACTION 
								BEGIN TRY
									insert Ventas values(@us,@tic,@Fec,@vnt,@efec,@tarjeta,@MP,@transferencia)
									update StatusTicket set Estatus='Cerrado' where IdTicket=@tic
									/* Confirmamos la transaccion*/
									COMMIT TRANSACTION 
								END TRY

								BEGIN CATCH
									/* Ocurrió un error, deshacemos los cambios*/ 
									ROLLBACK TRANSACTION
									INSERT INTO dbo.DB_Errores
										VALUES
										(SUSER_SNAME(),
										ERROR_NUMBER(),
										ERROR_STATE(),
										ERROR_SEVERITY(),
										ERROR_LINE(),
										ERROR_PROCEDURE(),
										ERROR_MESSAGE(),
										GETDATE());
									/* El error llega a quien registró la venta*/
									THROW;

								END CATCH

								RETURN;
						GO
						/****** Object:  StoredProcedure [dbo].[ResInv]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ResInv]
										@pro varchar(100),@cant float
									as
										update Productos set Existencia = (select Existencia from Productos where IdProducto=@pro)-@cant where IdProducto=@pro
						GO
						/****** Object:  StoredProcedure [dbo].[ResTicket]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[ResTicket]
										@idTic int, @idPro varchar(100),@Cant numeric, @Prec float, @Desc float, @Total float
									as
										IF(select Cantidad from Ticket where IdTicket=@idTic and IdProducto=@idPro)>1
											BEGIN
												update Ticket set Cantidad=@Cant, Descuento=@Desc,Total=@Total where IdTicket=@idTic and IdProducto=@idPro
												print 2
											END		
										else IF(select COUNT(IdProducto) from Ticket where IdTicket=@idTic and IdProducto=@idPro)=1
											Begin
												exec EliminarProd @idTic,@idPro
											END
						GO
						/****** Object:  StoredProcedure [dbo].[RetirarInventario]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[RetirarInventario]
										@id varchar(100), @NomUs Varchar(100), @Movimiento int, @fecha datetime, @cantidad int
									as
										insert MovimientosInventario values(@id,@NomUs,@Movimiento,@fecha,@cantidad*-1)
										update Productos set Existencia = (select Existencia from Productos where IdProducto= @id)-@cantidad where IdProducto = @id
										update Productos set Existencia = Existencia-@cantidad where IdProducto in (select IdProducto from Productos where SubProducto=@id)
						GO
						/****** Object:  StoredProcedure [dbo].[VentaImporte]    Script Date: 05/01/2023 04:20:48 p. m. ******/
						SET ANSI_NULLS ON
						GO
						SET QUOTED_IDENTIFIER ON
						GO
						CREATE procedure [dbo].[VentaImporte]
										@pro varchar(100),@cant int,@tick bigint
									as
										insert Importes values(@pro,@tick,@cant,(select Precio from Productos where IdProducto=@pro),@cant*(select Precio from Productos where IdProducto=@pro))
						GO

						CREATE OR ALTER   trigger [dbo].[InsReembolso] 
										on [dbo].[Reembolsos]
										FOR Insert
										as
											declare @ticket bigint = (select IdTicket from inserted),
											@producto varchar(100) = (select IdProducto from inserted),
											@cantidad int = (select Cantidad from inserted),
											@Precio float = (select Precio from inserted),
											@total float = (select Total from inserted),
											@efectivo float, @tarjeta float

											update Ventas
											set TotalVenta = (select sum(Total) from Ticket_Cancelaciones_Reembolsos where IdTicket = @ticket)
											where IdTicket = @ticket

											update Ventas
											set Efectivo = (select Efectivo from Ventas where IdTicket = @ticket) + @total
											where IdTicket = @ticket
						GO

						CREATE OR ALTER   trigger [dbo].[InsCancelaciones] 
										on [dbo].[Cancelaciones]
										FOR Insert
										as
											declare @ticket bigint = (select IdTicket from inserted),
											@producto varchar(100) = (select IdProducto from inserted),
											@cantidad int = (select Cantidad from inserted),
											@Precio float = (select Precio from inserted),
											@total float = (select Total from inserted),
											@efectivo float, @tarjeta float

											update Productos 
											set Existencia =(select Existencia from Productos where IdProducto = @producto) - @cantidad
											where IdProducto = @producto;

											update Ventas
											set TotalVenta = (select sum(Total) from Ticket_Cancelaciones_Reembolsos where IdTicket = @ticket),
											Efectivo = (select sum(Efectivo) from Ventas where IdTicket = @ticket) + @total
											where IdTicket = @ticket;
						GO


						EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'1 Apertura de caja ,2 Ingreso de Fondo, 3 Retiro de fondos,4 Corte de Caja, 5 Ingreso por venta' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'MovimientosCaja', @level2type=N'COLUMN',@level2name=N'Movimiento'
						GO

						insert Usuarios values('admin','admin','Administrador','d033e22ae348aeb5660fc2140aec35850c4da997','SI');

            ", suppressTransaction: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
