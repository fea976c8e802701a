using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using SistemaVentasWPF.Domain.SistemaVentas.EF;

#nullable disable

namespace SistemaVentasWPF.Domain.SistemaVentas.Migrations
{
    [DbContext(typeof(SistemaVentasContext))]
    [Migration("20230422134616_AjusteDeProcedimientos")]
    partial class AjusteDeProcedimientos
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .UseCollation("Modern_Spanish_CI_AS")
                .HasAnnotation("ProductVersion", "6.0.7")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.AlertaCaducidad", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<int>("Dias")
                        .HasColumnType("int");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Id");

                    b.ToTable("AlertaCaducidad", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Caducidade", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<decimal>("Existencia")
                        .HasColumnType("numeric(15,3)");

                    b.Property<DateTime?>("FechaCaducidad")
                        .HasColumnType("datetime");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Lote")
                        .IsUnicode(false)
                        .HasMaxLength(15)
                        .HasColumnType("varchar(15)");

                    b.HasKey("Id");

                    b.ToTable("Caducidades");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Caja", b =>
                {
                    b.Property<long>("IdCaja")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdCaja"));

                    b.Property<bool>("Estatus")
                        .HasColumnType("bit");

                    b.Property<DateTime>("FechaApertura")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("FechaCierre")
                        .HasColumnType("datetime");

                    b.Property<long>("IdUsuario")
                        .HasColumnType("bigint");

                    b.HasKey("IdCaja")
                        .HasName("PK__Caja__3B7BF2C535D44C0E");

                    b.ToTable("Caja", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Cancelacione", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<decimal?>("Cantidad")
                        .HasColumnType("numeric(15,3)");

                    b.Property<double?>("Descuento")
                        .HasColumnType("float");

                    b.Property<DateTime?>("FechaRegistro")
                        .HasColumnType("datetime");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<long?>("IdTicket")
                        .HasColumnType("bigint");

                    b.Property<string>("IdUsuario")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<double?>("Precio")
                        .HasColumnType("float");

                    b.Property<double?>("Total")
                        .HasColumnType("float");

                    b.HasKey("Id");

                    b.ToTable("Cancelaciones");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Conteo", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<DateTime>("FechaConteo")
                        .HasColumnType("datetime");

                    b.Property<DateTime>("FechaRegistro")
                        .HasColumnType("datetime");

                    b.Property<long>("IdConteo")
                        .HasColumnType("bigint");

                    b.Property<int>("Iteracion")
                        .HasColumnType("int")
                        .HasColumnName("iteracion");

                    b.Property<string>("NomUsuario")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.HasKey("Id");

                    b.ToTable("Conteos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.DbErrore", b =>
                {
                    b.Property<DateTime?>("ErrorDateTime")
                        .HasColumnType("datetime");

                    b.Property<int>("ErrorId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("ErrorID");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("ErrorId"));

                    b.Property<int?>("ErrorLine")
                        .HasColumnType("int");

                    b.Property<string>("ErrorMessage")
                        .IsUnicode(false)
                        .HasColumnType("varchar(max)");

                    b.Property<int?>("ErrorNumber")
                        .HasColumnType("int");

                    b.Property<string>("ErrorProcedure")
                        .IsUnicode(false)
                        .HasColumnType("varchar(max)");

                    b.Property<int?>("ErrorSeverity")
                        .HasColumnType("int");

                    b.Property<int?>("ErrorState")
                        .HasColumnType("int");

                    b.Property<string>("UserName")
                        .IsUnicode(false)
                        .HasMaxLength(100)
                        .HasColumnType("varchar(100)");

                    b.ToTable("DB_Errores", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Descuento", b =>
                {
                    b.Property<int>("IdDescuento")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdDescuento"));

                    b.Property<double>("Descuento1")
                        .HasColumnType("float")
                        .HasColumnName("Descuento");

                    b.Property<DateTime>("FechaFin")
                        .HasColumnType("datetime");

                    b.Property<DateTime>("FechaInicio")
                        .HasColumnType("datetime");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("Piezas")
                        .HasColumnType("int");

                    b.Property<int>("TipoDescuento")
                        .HasColumnType("int");

                    b.HasKey("IdDescuento")
                        .HasName("PK__Descuent__1BD9CB1B27EEFC80");

                    b.ToTable("Descuentos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.DetalleConteo", b =>
                {
                    b.Property<long>("IdDetalleConteo")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdDetalleConteo"));

                    b.Property<int>("Cantidad")
                        .HasColumnType("int");

                    b.Property<string>("Comentarios")
                        .IsUnicode(false)
                        .HasMaxLength(250)
                        .HasColumnType("varchar(250)");

                    b.Property<int>("Conteo")
                        .HasColumnType("int");

                    b.Property<int>("Diferencia")
                        .HasColumnType("int");

                    b.Property<long>("IdConteo")
                        .HasColumnType("bigint");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("Iteracion")
                        .HasColumnType("int")
                        .HasColumnName("iteracion");

                    b.HasKey("IdDetalleConteo")
                        .HasName("PK__detalleC__1F23B4D61517C736");

                    b.ToTable("detalleConteo", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.DetalleReceta", b =>
                {
                    b.Property<int>("IdDetalleReceta")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdDetalleReceta"));

                    b.Property<decimal?>("Cantidad")
                        .HasColumnType("numeric(15,3)");

                    b.Property<int>("IdReceta")
                        .HasColumnType("int");

                    b.Property<string>("SubProducto")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("IdDetalleReceta")
                        .HasName("PK__DetalleR__BAA5487164628BDC");

                    b.ToTable("DetalleRecetas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Equipo", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("Mac")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("MAC");

                    b.HasKey("Id");

                    b.ToTable("Equipos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Grupo", b =>
                {
                    b.Property<int>("IdGrupo")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("idGrupo");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdGrupo"));

                    b.Property<string>("Grupo1")
                        .IsRequired()
                        .HasColumnType("varchar(60)")
                        .HasColumnName("Grupo")
                        .IsUnicode(false)
                        .HasMaxLength(60);

                    b.HasKey("IdGrupo")
                        .HasName("PK__Grupos__EC597A8718DA3CD1");

                    b.ToTable("Grupos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Importe", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<decimal>("Cantidad")
                        .HasColumnType("numeric(18,0)");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<long>("IdTicket")
                        .HasColumnType("bigint");

                    b.Property<double>("Precio")
                        .HasColumnType("float");

                    b.Property<double>("Total")
                        .HasColumnType("float");

                    b.HasKey("Id")
                        .HasName("PK__Importes");

                    b.ToTable("Importes");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.MercadoPagoCaja", b =>
                {
                    b.Property<string>("Caja")
                        .IsUnicode(false)
                        .HasMaxLength(30)
                        .HasColumnType("varchar(30)");

                    b.Property<int?>("Id")
                        .HasColumnType("int")
                        .HasColumnName("id");

                    b.Property<string>("Identificador")
                        .IsUnicode(false)
                        .HasMaxLength(30)
                        .HasColumnType("varchar(30)");

                    b.Property<string>("Mac")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("MAC");

                    b.HasIndex(new[] { "Caja" }, "UQ__MercadoP__A676CDC729382BA5")
                        .IsUnique()
                        .HasFilter("[Caja] IS NOT NULL");

                    b.ToTable("MercadoPago_Cajas", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.MercadoPagoConf", b =>
                {
                    b.Property<string>("AccesToken")
                        .IsUnicode(false)
                        .HasMaxLength(150)
                        .HasColumnType("varchar(150)")
                        .HasColumnName("Acces_Token");

                    b.Property<string>("PublicKey")
                        .IsUnicode(false)
                        .HasMaxLength(150)
                        .HasColumnType("varchar(150)")
                        .HasColumnName("Public_Key");

                    b.Property<int?>("SponsorId")
                        .HasColumnType("int")
                        .HasColumnName("Sponsor_Id");

                    b.Property<int?>("UserId")
                        .HasColumnType("int");

                    b.ToTable("MercadoPago_Conf", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.MercadoPagoSucursal", b =>
                {
                    b.Property<int?>("Id")
                        .HasColumnType("int")
                        .HasColumnName("id");

                    b.Property<string>("Identificador")
                        .IsUnicode(false)
                        .HasMaxLength(30)
                        .HasColumnType("varchar(30)");

                    b.Property<string>("Sucursal")
                        .IsUnicode(false)
                        .HasMaxLength(30)
                        .HasColumnType("varchar(30)");

                    b.ToTable("MercadoPago_Sucursal", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Mesa", b =>
                {
                    b.Property<long>("IdMesa")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint")
                        .HasColumnName("idMesa");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdMesa"));

                    b.Property<bool?>("Estatus")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasColumnName("estatus")
                        .HasDefaultValueSql("((1))");

                    b.Property<int>("IdTicket")
                        .HasColumnType("int")
                        .HasColumnName("idTicket");

                    b.Property<string>("NombreMesa")
                        .IsRequired()
                        .HasColumnType("varchar(10)")
                        .HasColumnName("nombreMesa")
                        .IsUnicode(false)
                        .HasMaxLength(10);

                    b.HasKey("IdMesa")
                        .HasName("PK__Mesas__C26D1DFF4DCBFE86");

                    b.ToTable("Mesas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.MovimientosCaja", b =>
                {
                    b.Property<long>("IdMovimiento")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdMovimiento"));

                    b.Property<double?>("Efectivo")
                        .HasColumnType("float");

                    b.Property<DateTime>("Fecha")
                        .HasColumnType("datetime");

                    b.Property<long?>("IdCaja")
                        .HasColumnType("bigint");

                    b.Property<long>("IdUsuario")
                        .HasColumnType("bigint");

                    b.Property<int>("Movimiento")
                        .HasColumnType("int")
                        .HasComment("1 Apertura de caja ,2 Ingreso de Fondo, 3 Retiro de fondos,4 Corte de Caja, 5 Ingreso por venta");

                    b.HasKey("IdMovimiento")
                        .HasName("PK__Movimien__881A6AE0AC6E13A6");

                    b.ToTable("MovimientosCaja", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.MovimientosInventario", b =>
                {
                    b.Property<decimal>("Cantidad")
                        .HasColumnType("numeric(15,3)");

                    b.Property<DateTime>("FechaMovimiento")
                        .HasColumnType("datetime");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("Movimiento")
                        .HasColumnType("int");

                    b.Property<string>("NomUsuario")
                        .IsRequired()
                        .HasColumnType("varchar(20)")
                        .IsUnicode(false)
                        .HasMaxLength(20);

                    b.ToTable("MovimientosInventario", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Negocio", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<int?>("Equipos")
                        .HasColumnType("int");

                    b.Property<bool>("Estatus")
                        .HasColumnType("bit");

                    b.Property<DateTime>("FechaCierre")
                        .HasColumnType("datetime");

                    b.Property<DateTime>("FechaInicio")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("FechaInstalacion")
                        .HasColumnType("datetime");

                    b.Property<int?>("IdNegocioOnline")
                        .HasColumnType("int");

                    b.Property<string>("Licencia")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<string>("Nombre")
                        .IsRequired()
                        .HasColumnType("varchar(50)")
                        .IsUnicode(false)
                        .HasMaxLength(50);

                    b.Property<bool?>("Sincronizar")
                        .HasColumnType("bit")
                        .HasColumnName("sincronizar");

                    b.Property<int?>("TipoLicencia")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.ToTable("Negocio", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Pago", b =>
                {
                    b.Property<int>("IdPago")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdPago"));

                    b.Property<decimal?>("CantidadArticulos")
                        .HasColumnType("numeric(18,0)");

                    b.Property<DateTime>("FechaPago")
                        .HasColumnType("datetime");

                    b.Property<string>("NomUsuario")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<int>("Pagode")
                        .HasColumnType("int");

                    b.Property<string>("Proveedor")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<double>("TotalPago")
                        .HasColumnType("float");

                    b.HasKey("IdPago")
                        .HasName("PK__Pagos__FC851A3AF3424E8F");

                    b.ToTable("Pagos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.PagoServiciosSivetel", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<double?>("Abono")
                        .HasColumnType("float")
                        .HasColumnName("abono");

                    b.Property<double?>("Cargo")
                        .HasColumnType("float")
                        .HasColumnName("cargo");

                    b.Property<bool?>("Exitosa")
                        .HasColumnType("bit")
                        .HasColumnName("exitosa");

                    b.Property<DateTime?>("Fecha")
                        .HasColumnType("datetime")
                        .HasColumnName("fecha");

                    b.Property<string>("Folio")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("folio");

                    b.Property<string>("Mensaje")
                        .IsUnicode(false)
                        .HasMaxLength(200)
                        .HasColumnType("varchar(200)")
                        .HasColumnName("mensaje");

                    b.Property<double?>("Monto")
                        .HasColumnType("float")
                        .HasColumnName("monto");

                    b.Property<string>("Producto")
                        .IsUnicode(false)
                        .HasMaxLength(10)
                        .HasColumnType("varchar(10)")
                        .HasColumnName("producto");

                    b.Property<string>("Referencia")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("referencia");

                    b.Property<string>("RequestId")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("requestId");

                    b.Property<double?>("Saldofinal")
                        .HasColumnType("float")
                        .HasColumnName("saldofinal");

                    b.Property<long?>("Ticket")
                        .HasColumnType("bigint")
                        .HasColumnName("ticket");

                    b.HasKey("Id");

                    b.ToTable("PagoServiciosSivetel", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos.ConsDescuentos", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("ID"));

                    b.Property<string>("Codigo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("Descuento")
                        .HasColumnType("float");

                    b.Property<DateTime>("Inicia")
                        .HasColumnType("datetime2");

                    b.Property<int>("Piezas")
                        .HasColumnType("int");

                    b.Property<string>("Producto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime>("Termina")
                        .HasColumnType("datetime2");

                    b.Property<int>("TipoDescuento")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.ToTable("ConsDescuentos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos.ConsDetalleReceta", b =>
                {
                    b.Property<decimal>("Cantidad")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("Existencia")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Nombre")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Producto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("Receta")
                        .HasColumnType("int");

                    b.ToTable("ConsDetalleRecetas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos.consDetalleVenta", b =>
                {
                    b.Property<decimal>("Cantidad")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Codigo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Nombre")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("Precio")
                        .HasColumnType("float");

                    b.Property<double>("Venta")
                        .HasColumnType("float");

                    b.ToTable("ConsDetalleVentas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos.ConsProductosFiltro", b =>
                {
                    b.Property<decimal>("Existencia")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Nombre")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("Precio")
                        .HasColumnType("float");

                    b.ToTable("ConsProductosFiltros");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos.consVentasAnio", b =>
                {
                    b.Property<int>("Anio")
                        .HasColumnType("int");

                    b.Property<int>("Mes")
                        .HasColumnType("int");

                    b.Property<double>("Total")
                        .HasColumnType("float");

                    b.ToTable("ConsVentasAnios");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos.MovimientosInventarioProcedimiento", b =>
                {
                    b.Property<decimal>("Cantidad")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Codigo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime>("Fecha")
                        .HasColumnType("datetime2");

                    b.Property<int>("Movimiento")
                        .HasColumnType("int");

                    b.Property<string>("Nombre")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Usuario")
                        .HasColumnType("nvarchar(max)");

                    b.ToTable("MovimientosInventariosProcedimientos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Producto", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<bool>("Caducidades")
                        .HasColumnType("bit")
                        .HasColumnName("caducidades");

                    b.Property<double?>("Costo")
                        .HasColumnType("float");

                    b.Property<string>("Descripcion")
                        .IsUnicode(false)
                        .HasMaxLength(200)
                        .HasColumnType("varchar(200)");

                    b.Property<decimal>("Existencia")
                        .HasColumnType("numeric(15,3)");

                    b.Property<bool?>("Gramaje")
                        .HasColumnType("bit");

                    b.Property<string>("IdProducto")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<bool?>("Inventario")
                        .HasColumnType("bit");

                    b.Property<int?>("InventarioMax")
                        .HasColumnType("int")
                        .HasColumnName("inventario_max");

                    b.Property<int?>("InventarioMin")
                        .HasColumnType("int")
                        .HasColumnName("inventario_min");

                    b.Property<string>("Marca")
                        .IsUnicode(false)
                        .HasMaxLength(20)
                        .HasColumnType("varchar(20)");

                    b.Property<string>("Nombre")
                        .IsRequired()
                        .HasColumnType("varchar(100)")
                        .IsUnicode(false)
                        .HasMaxLength(100);

                    b.Property<double>("Precio")
                        .HasColumnType("float");

                    b.Property<string>("ProductoSecundario")
                        .HasColumnType("nvarchar(max)")
                        .HasColumnName("Producto_Secundario");

                    b.Property<string>("Subproducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool?>("VentaIndividual")
                        .HasColumnType("bit")
                        .HasColumnName("Venta_Individual");

                    b.HasKey("Id");

                    b.HasIndex(new[] { "IdProducto" }, "UQ__tempProd__09889211EEFD7C01")
                        .IsUnique();

                    b.ToTable("Productos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.ProductoGrupo", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<int>("IdGrupo")
                        .HasColumnType("int")
                        .HasColumnName("idGrupo");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(450)")
                        .HasColumnName("idProducto");

                    b.HasKey("Id");

                    b.HasIndex("IdGrupo");

                    b.HasIndex("IdProducto");

                    b.ToTable("Producto_Grupo", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.RecargasSivetel", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<double?>("Abono")
                        .HasColumnType("float")
                        .HasColumnName("abono");

                    b.Property<double?>("Cargo")
                        .HasColumnType("float")
                        .HasColumnName("cargo");

                    b.Property<bool?>("Exitosa")
                        .HasColumnType("bit")
                        .HasColumnName("exitosa");

                    b.Property<DateTime?>("Fecha")
                        .HasColumnType("datetime")
                        .HasColumnName("fecha");

                    b.Property<string>("Folio")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("folio");

                    b.Property<string>("Mensaje")
                        .IsUnicode(false)
                        .HasMaxLength(200)
                        .HasColumnType("varchar(200)")
                        .HasColumnName("mensaje");

                    b.Property<double?>("Monto")
                        .HasColumnType("float")
                        .HasColumnName("monto");

                    b.Property<string>("Producto")
                        .IsUnicode(false)
                        .HasMaxLength(10)
                        .HasColumnType("varchar(10)")
                        .HasColumnName("producto");

                    b.Property<string>("Referencia")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("referencia");

                    b.Property<string>("RequestId")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("requestId");

                    b.Property<double?>("Saldofinal")
                        .HasColumnType("float")
                        .HasColumnName("saldofinal");

                    b.Property<long?>("Ticket")
                        .HasColumnType("bigint")
                        .HasColumnName("ticket");

                    b.HasKey("Id");

                    b.ToTable("RecargasSivetel", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Receta", b =>
                {
                    b.Property<int>("IdReceta")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdReceta"));

                    b.Property<string>("Descripcion")
                        .IsUnicode(false)
                        .HasMaxLength(20)
                        .HasColumnType("varchar(20)");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Nombre")
                        .IsUnicode(false)
                        .HasMaxLength(30)
                        .HasColumnType("varchar(30)");

                    b.Property<double>("Precio")
                        .HasColumnType("float");

                    b.HasKey("IdReceta")
                        .HasName("PK__Recetas__2CEFF1571FDC05B3");

                    b.HasIndex(new[] { "IdProducto" }, "UQ__Recetas__098892119DDC1896")
                        .IsUnique()
                        .HasFilter("[IdProducto] IS NOT NULL");

                    b.ToTable("Recetas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Reembolso", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<decimal?>("Cantidad")
                        .HasColumnType("numeric(15,3)");

                    b.Property<double?>("Descuento")
                        .HasColumnType("float");

                    b.Property<DateTime?>("FechaRegistro")
                        .HasColumnType("datetime");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<long?>("IdTicket")
                        .HasColumnType("bigint");

                    b.Property<string>("IdUsuario")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<double?>("Precio")
                        .HasColumnType("float");

                    b.Property<double?>("Total")
                        .HasColumnType("float");

                    b.HasKey("Id");

                    b.ToTable("Reembolsos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Sivetel", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("Cuenta")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("cuenta");

                    b.Property<string>("Pass")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("pass");

                    b.Property<string>("Usuario")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)")
                        .HasColumnName("usuario");

                    b.HasKey("Id");

                    b.ToTable("Sivetel", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.StatusTicket", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("id");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("Estatus")
                        .IsUnicode(false)
                        .HasMaxLength(20)
                        .HasColumnType("varchar(20)");

                    b.Property<int>("IdTicket")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.ToTable("StatusTicket", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Subgrupo", b =>
                {
                    b.Property<int>("IdSubgrupos")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("idSubgrupos");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdSubgrupos"));

                    b.Property<int>("IdGrupo")
                        .HasColumnType("int")
                        .HasColumnName("idGrupo");

                    b.Property<string>("Subgrupo1")
                        .IsRequired()
                        .HasColumnType("varchar(60)")
                        .HasColumnName("subgrupo")
                        .IsUnicode(false)
                        .HasMaxLength(60);

                    b.HasKey("IdSubgrupos")
                        .HasName("PK__subgrupo__10D7C33C1222CBA6");

                    b.HasIndex("IdGrupo");

                    b.ToTable("subgrupos", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.SyncCancelacion", b =>
                {
                    b.Property<long>("IdSync")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdSync"));

                    b.Property<bool>("Actualizar")
                        .HasColumnType("bit");

                    b.Property<long>("IdCancelacion")
                        .HasColumnType("bigint");

                    b.HasKey("IdSync");

                    b.ToTable("SyncCancelaciones");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.SyncProducto", b =>
                {
                    b.Property<long>("IdSync")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdSync"));

                    b.Property<bool?>("Actualizar")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValueSql("((1))");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("IdSync")
                        .HasName("PK__SyncProd__A2386B6F72E50965");

                    b.ToTable("SyncProductos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.SyncReembolso", b =>
                {
                    b.Property<long>("IdSync")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdSync"));

                    b.Property<bool>("Actualizar")
                        .HasColumnType("bit");

                    b.Property<long>("IdReembolso")
                        .HasColumnType("bigint");

                    b.HasKey("IdSync");

                    b.ToTable("SyncReembolsos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.SyncTicket", b =>
                {
                    b.Property<long>("IdSync")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdSync"));

                    b.Property<bool?>("Actualizar")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValueSql("((1))");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<long?>("IdTicket")
                        .HasColumnType("bigint");

                    b.HasKey("IdSync")
                        .HasName("PK__SyncTick__A2386B6FD69AB6C3");

                    b.ToTable("SyncTickets");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.SyncVenta", b =>
                {
                    b.Property<long>("IdSync")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("IdSync"));

                    b.Property<bool?>("Actualizar")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValueSql("((1))");

                    b.Property<long?>("IdVenta")
                        .HasColumnType("bigint");

                    b.HasKey("IdSync")
                        .HasName("PK__SyncVent__A2386B6F42BDD97B");

                    b.ToTable("SyncVentas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Ticket", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("Id"));

                    b.Property<decimal>("Cantidad")
                        .HasColumnType("numeric(18,3)");

                    b.Property<double>("Descuento")
                        .HasColumnType("float");

                    b.Property<string>("IdProducto")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("IdTicket")
                        .HasColumnType("int");

                    b.Property<string>("NombreProducto")
                        .IsRequired()
                        .HasColumnType("varchar(100)")
                        .IsUnicode(false)
                        .HasMaxLength(100);

                    b.Property<double>("Precio")
                        .HasColumnType("float");

                    b.Property<double>("Total")
                        .HasColumnType("float");

                    b.HasKey("Id");

                    b.ToTable("Ticket", (string)null);
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.TicketCancelacionesReembolso", b =>
                {
                    b.Property<decimal?>("Cantidad")
                        .HasColumnType("numeric(21,3)");

                    b.Property<string>("Codigo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double?>("Descuento")
                        .HasColumnType("float")
                        .HasColumnName("descuento");

                    b.Property<long?>("IdTicket")
                        .HasColumnType("bigint");

                    b.Property<string>("Movimiento")
                        .IsRequired()
                        .HasColumnType("varchar(11)")
                        .IsUnicode(false)
                        .HasMaxLength(11);

                    b.Property<string>("Nombre")
                        .HasColumnType("varchar(100)")
                        .IsUnicode(false)
                        .HasMaxLength(100);

                    b.Property<double?>("Precio")
                        .HasColumnType("float")
                        .HasColumnName("precio");

                    b.Property<double?>("Total")
                        .HasColumnType("float")
                        .HasColumnName("total");

                    b.ToView("Ticket_Cancelaciones_Reembolsos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Usuario", b =>
                {
                    b.Property<int>("IdUsuario")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdUsuario"));

                    b.Property<string>("Activo")
                        .IsRequired()
                        .HasColumnType("varchar(10)")
                        .IsUnicode(false)
                        .HasMaxLength(10);

                    b.Property<string>("Contrasena")
                        .IsRequired()
                        .HasColumnType("varchar(200)")
                        .IsUnicode(false)
                        .HasMaxLength(200);

                    b.Property<string>("NomUsuario")
                        .IsRequired()
                        .HasColumnType("varchar(200)")
                        .IsUnicode(false)
                        .HasMaxLength(200);

                    b.Property<string>("Perfil")
                        .IsRequired()
                        .HasColumnType("varchar(50)")
                        .IsUnicode(false)
                        .HasMaxLength(50);

                    b.Property<string>("Usuario1")
                        .IsRequired()
                        .HasColumnType("varchar(200)")
                        .HasColumnName("Usuario")
                        .IsUnicode(false)
                        .HasMaxLength(200);

                    b.HasKey("IdUsuario")
                        .HasName("PK__Usuarios__5B65BF9745872F1A");

                    b.HasIndex(new[] { "NomUsuario" }, "UQ__Usuarios__ABCBEB3E4DBA29BC")
                        .IsUnique();

                    b.ToTable("Usuarios");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Venta", b =>
                {
                    b.Property<int>("IdVenta")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("IdVenta"));

                    b.Property<double?>("Efectivo")
                        .HasColumnType("float");

                    b.Property<DateTime>("Fecha")
                        .HasColumnType("datetime");

                    b.Property<int>("IdTicket")
                        .HasColumnType("int");

                    b.Property<string>("IdUsuario")
                        .IsUnicode(false)
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<bool?>("MercadoPago")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValueSql("((0))");

                    b.Property<double>("Tarjeta")
                        .HasColumnType("float");

                    b.Property<double?>("TotalVenta")
                        .HasColumnType("float");

                    b.Property<double?>("Transferencia")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("float")
                        .HasDefaultValueSql("((0))");

                    b.HasKey("IdVenta")
                        .HasName("PK__Ventas__BC1240BDCAAA52A2");

                    b.ToTable("Ventas");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.ProductoGrupo", b =>
                {
                    b.HasOne("SistemaVentasWPF.Domain.SistemaVentas.EF.Grupo", "IdGrupoNavigation")
                        .WithMany("ProductoGrupos")
                        .HasForeignKey("IdGrupo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_Grupo_GrupoProduct");

                    b.HasOne("SistemaVentasWPF.Domain.SistemaVentas.EF.Producto", "IdProductoNavigation")
                        .WithMany("ProductoGrupos")
                        .HasForeignKey("IdProducto")
                        .HasPrincipalKey("IdProducto")
                        .HasConstraintName("FK_Producto_GrupoProduct");

                    b.Navigation("IdGrupoNavigation");

                    b.Navigation("IdProductoNavigation");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Subgrupo", b =>
                {
                    b.HasOne("SistemaVentasWPF.Domain.SistemaVentas.EF.Grupo", "IdGrupoNavigation")
                        .WithMany("Subgrupos")
                        .HasForeignKey("IdGrupo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_subgrupos_grupos");

                    b.Navigation("IdGrupoNavigation");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Grupo", b =>
                {
                    b.Navigation("ProductoGrupos");

                    b.Navigation("Subgrupos");
                });

            modelBuilder.Entity("SistemaVentasWPF.Domain.SistemaVentas.EF.Producto", b =>
                {
                    b.Navigation("ProductoGrupos");
                });
#pragma warning restore 612, 618
        }
    }
}
