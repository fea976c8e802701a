/*
 * Describes the shop's SQL Server database to EF Core: which tables, views and read-only result
 * shapes exist, and how each property lines up with a column name, type, length and nullability. A
 * context built without options connects, when first used, to the SQLEXPRESS instance of the
 * station in Settings.ipservidor, or to localhost when that setting is blank. A context built with
 * options skips that step and uses what it was given. OnModelCreating sets the collation, maps
 * each entity in turn, adds the links of ProductoGrupo and Subgrupo, cuts one report type from its
 * base class and ends with the partial hook. Types mapped here without a DbSet, such as Conteo,
 * DbErrore and the MercadoPago tables, are still part of the model and can be reached with
 * Set<T>().
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace SistemaVentasWPF.Domain.SistemaVentas.EF
{
    /// <summary>
    /// The shop's database, SistemaVentasNuevaVersion, on the SQL Server Express instance of the
    /// station named by Settings.ipservidor ("localhost" on the main station). The mapping follows
    /// the model of the migrations; the tables added later carry their own attributes, and the
    /// procedure results are keyless.
    /// </summary>
    public partial class SistemaVentasContext : DbContext
    {
        /// <summary>
        /// With no options given, OnConfiguring chooses the server for each new instance. A changed
        /// ipservidor therefore reaches the next context that is created, not one already in use.
        /// </summary>
        public SistemaVentasContext()
        {
        }

        /// <summary>
        /// Options passed here mark the builder as configured. OnConfiguring then applies neither
        /// its connection string nor its ignored migration warning, so the caller supplies both.
        /// </summary>
        public SistemaVentasContext(DbContextOptions<SistemaVentasContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// Each set is queried and saved against the table named in OnModelCreating, not against
        /// the property name; AlertaCaducidads, for example, reads the AlertaCaducidad table.
        /// </summary>
        public virtual DbSet<AlertaCaducidad> AlertaCaducidads { get; set; }
        public virtual DbSet<Caducidade> Caducidades { get; set; }
        public virtual DbSet<Caja> Cajas { get; set; }
        public virtual DbSet<Cancelacione> Cancelaciones { get; set; }
        public virtual DbSet<Cliente> Clientes { get; set; }
        public virtual DbSet<ConceptoGasto> ConceptoGastos { get; set; }
        public virtual DbSet<ConfiguracionGeneral> ConfiguracionGenerals { get; set; }
        /// <summary>
        /// The Procedimientos shapes are mostly configured as keyless below, so rows read through
        /// them are never tracked and cannot be saved. ConsDescuentos is the exception, with a key
        /// on ID.
        /// </summary>
        public virtual DbSet<Procedimientos.ConsDescuentos> ConsDescuentos { get; set; }
        public virtual DbSet<Procedimientos.ConsDetalleReceta> ConsDetalleRecetas { get; set; }
        public virtual DbSet<Procedimientos.consDetalleVenta> ConsDetalleVentas { get; set; }
        public virtual DbSet<Procedimientos.ConsProductosFiltro> ConsProductosFiltros { get; set; }
        public virtual DbSet<Procedimientos.consVentasAnio> ConsVentasAnios { get; set; }
        public virtual DbSet<Descuento> Descuentos { get; set; }
        public virtual DbSet<DetalleReceta> DetalleRecetas { get; set; }
        public virtual DbSet<Grupo> Grupos { get; set; }
        public virtual DbSet<Importe> Importes { get; set; }
        public virtual DbSet<MovimientosCaja> MovimientosCajas { get; set; }
        public virtual DbSet<Procedimientos.MovimientosInventarioProcedimiento> MovimientosInventariosProcedimientos { get; set; }
        public virtual DbSet<Negocio> Negocios { get; set; }
        public virtual DbSet<Pago> Pagos { get; set; }
        public virtual DbSet<ProductoGrupo> ProductoGrupos { get; set; }
        public virtual DbSet<Producto> Productos { get; set; }
        public virtual DbSet<Receta> Recetas { get; set; }
        public virtual DbSet<Reembolso> Reembolsos { get; set; }
        public virtual DbSet<Sivetel> Sivetels { get; set; }
        public virtual DbSet<StatusTicket> StatusTickets { get; set; }
        /// <summary>
        /// SyncCancelacion, SyncProducto, SyncReembolso, SyncTicket and SyncVenta are mapped below
        /// with a key on IdSync. The other Sync types in this list have no entry in
        /// OnModelCreating, so their tables and keys come from attributes or EF Core conventions.
        /// </summary>
        public virtual DbSet<SyncAlertaCaducidade> SyncAlertaCaducidades { get; set; }
        public virtual DbSet<SyncCaducidade> SyncCaducidades { get; set; }
        public virtual DbSet<SyncCancelacion> SyncCancelaciones { get; set; }
        public virtual DbSet<SyncDetalleReceta> SyncDetalleRecetas { get; set; }
        public virtual DbSet<SyncMovimientosInventario> SyncMovimientosInventarios { get; set; }
        public virtual DbSet<SyncProducto> SyncProductos { get; set; }
        public virtual DbSet<SyncReceta> SyncRecetas { get; set; }
        public virtual DbSet<SyncReembolso> SyncReembolsos { get; set; }
        public virtual DbSet<SyncTicket> SyncTickets { get; set; }
        public virtual DbSet<SyncVenta> SyncVentas { get; set; }
        /// <summary>
        /// Mapped with ToView below, so migrations do not create it as a table and its keyless rows
        /// can only be read.
        /// </summary>
        public virtual DbSet<TicketCancelacionesReembolso> TicketCancelacionesReembolsos { get; set; }
        public virtual DbSet<Ticket> Tickets { get; set; }
        public virtual DbSet<Usuario> Usuarios { get; set; }
        public virtual DbSet<Venta> Ventas { get; set; }
        /// <summary>
        /// VentasPorVendedors has no entry in OnModelCreating, so its shape comes only from its
        /// class and conventions.
        /// </summary>
        public virtual DbSet<Procedimientos.VentasPorVendedor> VentasPorVendedors { get; set; }
        /// <summary>
        /// This class derives from the sale detail row. The HasBaseType(null) call near the end
        /// keeps EF Core from mapping the two as one hierarchy that shares a table and expects a
        /// discriminator column.
        /// </summary>
        public virtual DbSet<Procedimientos.consDetalleVentaConCostoGanancia> consDetalleVentaConCostoGanancias { get; set; }

        /// <summary>
        /// EF Core calls this once for each context instance, before its first query or save, so
        /// the setting is read again for every new context.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                // Only null, empty or all-whitespace values fall back to localhost. Any other
                // text, even a mistyped station name, is used as written, and the error then
                // surfaces when the first query opens the connection.
                string servidor = string.IsNullOrWhiteSpace(Properties.Settings.Default.ipservidor) ? "localhost" : Properties.Settings.Default.ipservidor;
                // The verbatim string keeps the backslash literal, so a setting of CAJA2 gives
                // Server=CAJA2\SQLEXPRESS, the named Express instance on that station.
                // Trusted_Connection signs in as the Windows account running the program, so that
                // account needs rights on SistemaVentasNuevaVersion. TrustServerCertificate
                // accepts the server's certificate without checking its chain.
                optionsBuilder.UseSqlServer($@"Server={servidor}\SQLEXPRESS;Database=SistemaVentasNuevaVersion;Trusted_Connection=True;TrustServerCertificate=True")
                    // The migrations carry no model snapshot, so Migrate must not take the model
                    // for pending changes.
                    .ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
            }
        }

        /// <summary>
        /// The order of the Entity calls does not matter to EF Core. The later ProductoGrupo and
        /// Subgrupo blocks add to the configuration made earlier rather than replacing it.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Takes effect when migrations create the database. Text comparisons then ignore case
            // but not accents, so 'CAFÉ' matches 'café' but not 'cafe'.
            modelBuilder.UseCollation("Modern_Spanish_CI_AS");

            modelBuilder.Entity<AlertaCaducidad>(entity =>
            {
                entity.HasKey(e => e.Id);
                // ToTable names the table wherever it differs from the DbSet name. Here the
                // singular table AlertaCaducidad sits behind the plural set AlertaCaducidads.
                entity.ToTable("AlertaCaducidad");
                entity.Property(e => e.Id).HasColumnType("int").HasColumnName("id");
                entity.Property(e => e.Dias).HasColumnType("int");
            });

            modelBuilder.Entity<Caducidade>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("Caducidades");
                entity.Property(e => e.Id).HasColumnType("bigint");
                // numeric(15,3) holds three decimals and up to twelve digits before the point, so
                // stock can be fractional, for example 2.375.
                entity.Property(e => e.Existencia).HasColumnType("numeric(15,3)");
                // datetime starts in the year 1753, so DateTime.MinValue (year 1) is out of range
                // and SQL Server rejects it when it is saved.
                entity.Property(e => e.FechaCaducidad).HasColumnType("datetime");
                // Lote becomes varchar(15). A longer lot code makes SaveChanges fail with a
                // truncation error instead of being cut short.
                entity.Property(e => e.Lote).IsUnicode(false).HasMaxLength(15);
            });

            modelBuilder.Entity<Caja>(entity =>
            {
                // HasName keeps the primary key constraint name as the database already has it, so
                // the model and the existing table agree on that name.
                entity.HasKey(e => e.IdCaja).HasName("PK__Caja__3B7BF2C535D44C0E");
                entity.ToTable("Caja");
                entity.Property(e => e.IdCaja).HasColumnType("bigint");
                // A bit column, read and written as a bool.
                entity.Property(e => e.Estatus).HasColumnType("bit");
                entity.Property(e => e.FechaApertura).HasColumnType("datetime");
                entity.Property(e => e.FechaCierre).HasColumnType("datetime");
                entity.Property(e => e.IdUsuario).HasColumnType("bigint");
            });

            modelBuilder.Entity<Cancelacione>(entity =>
            {
                entity.HasKey(e => e.Id);
                // SQL Server refuses OUTPUT on a table with a trigger, so EF Core is told of it.
                entity.ToTable("Cancelaciones", t => t.HasTrigger("InsCancelaciones"));
                entity.Property(e => e.Id).HasColumnType("int");
                entity.Property(e => e.Cantidad).HasColumnType("numeric(15,3)");
                entity.Property(e => e.Descuento).HasColumnType("float");
                entity.Property(e => e.FechaRegistro).HasColumnType("datetime");
                entity.Property(e => e.IdTicket).HasColumnType("bigint");
                // Cancelaciones keeps the user as text of up to 50 characters. Caja and
                // MovimientosCaja store IdUsuario as bigint, so joins between them compare
                // different types.
                entity.Property(e => e.IdUsuario).IsUnicode(false).HasMaxLength(50);
                // float maps to double, which is binary and approximate: 0.1 + 0.2 comes back as
                // 0.30000000000000004, not 0.3.
                entity.Property(e => e.Precio).HasColumnType("float");
                entity.Property(e => e.Total).HasColumnType("float");
            });

            // No DbSet exposes Conteo, so code reaches it as Set<Conteo>(). Its lower-case
            // iteracion column is mapped by name, as it is in detalleConteo.
            modelBuilder.Entity<Conteo>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("Conteos");
                entity.Property(e => e.Id).HasColumnType("bigint");
                entity.Property(e => e.FechaConteo).HasColumnType("datetime");
                entity.Property(e => e.FechaRegistro).HasColumnType("datetime");
                entity.Property(e => e.IdConteo).HasColumnType("bigint");
                entity.Property(e => e.Iteracion).HasColumnType("int").HasColumnName("iteracion");
                entity.Property(e => e.NomUsuario).IsUnicode(false).HasMaxLength(50);
            });

            // Keyless, so EF Core can query DB_Errores but never inserts, updates or deletes
            // through it. Rows cannot be written there through SaveChanges.
            modelBuilder.Entity<DbErrore>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("DB_Errores");
                entity.Property(e => e.ErrorDateTime).HasColumnType("datetime");
                entity.Property(e => e.ErrorId).HasColumnType("int").HasColumnName("ErrorID");
                entity.Property(e => e.ErrorLine).HasColumnType("int");
                entity.Property(e => e.ErrorMessage).IsUnicode(false);
                entity.Property(e => e.ErrorNumber).HasColumnType("int");
                entity.Property(e => e.ErrorProcedure).IsUnicode(false);
                entity.Property(e => e.ErrorSeverity).HasColumnType("int");
                entity.Property(e => e.ErrorState).HasColumnType("int");
                entity.Property(e => e.UserName).IsUnicode(false).HasMaxLength(100);
            });

            modelBuilder.Entity<Descuento>(entity =>
            {
                entity.HasKey(e => e.IdDescuento).HasName("PK__Descuent__1BD9CB1B27EEFC80");
                entity.ToTable("Descuentos");
                entity.Property(e => e.IdDescuento).HasColumnType("int");
                // The property is Descuento1 because C# does not allow a member to share its
                // class's name. HasColumnName points it back at the Descuento column.
                entity.Property(e => e.Descuento1).HasColumnType("float").HasColumnName("Descuento");
                // These are datetime, while the ConsDescuentos shape reads its dates as datetime2.
                entity.Property(e => e.FechaFin).HasColumnType("datetime");
                entity.Property(e => e.FechaInicio).HasColumnType("datetime");
                entity.Property(e => e.Piezas).HasColumnType("int");
                entity.Property(e => e.TipoDescuento).HasColumnType("int");
            });

            modelBuilder.Entity<DetalleConteo>(entity =>
            {
                entity.HasKey(e => e.IdDetalleConteo).HasName("PK__detalleC__1F23B4D61517C736");
                entity.ToTable("detalleConteo");
                // The key column is bigint, while Cantidad, Conteo and Diferencia are whole-number
                // int columns.
                entity.Property(e => e.IdDetalleConteo).HasColumnType("bigint");
                entity.Property(e => e.Cantidad).HasColumnType("int");
                entity.Property(e => e.Comentarios).IsUnicode(false).HasMaxLength(250);
                entity.Property(e => e.Conteo).HasColumnType("int");
                entity.Property(e => e.Diferencia).HasColumnType("int");
                entity.Property(e => e.IdConteo).HasColumnType("bigint");
                entity.Property(e => e.Iteracion).HasColumnType("int").HasColumnName("iteracion");
            });

            modelBuilder.Entity<DetalleReceta>(entity =>
            {
                entity.HasKey(e => e.IdDetalleReceta).HasName("PK__DetalleR__BAA5487164628BDC");
                entity.ToTable("DetalleRecetas");
                entity.Property(e => e.IdDetalleReceta).HasColumnType("int");
                // Recipe quantities use the same three-decimal numeric type as product stock.
                entity.Property(e => e.Cantidad).HasColumnType("numeric(15,3)");
                entity.Property(e => e.IdReceta).HasColumnType("int");
            });

            modelBuilder.Entity<Equipo>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("Equipos");
                entity.Property(e => e.Id).HasColumnType("int").HasColumnName("id");
                // Column MAC is mapped to property Mac. At 50 characters it has room for any of
                // the usual text forms of a hardware address.
                entity.Property(e => e.Mac).IsUnicode(false).HasMaxLength(50).HasColumnName("MAC");
            });

            modelBuilder.Entity<Grupo>(entity =>
            {
                entity.HasKey(e => e.IdGrupo).HasName("PK__Grupos__EC597A8718DA3CD1");
                entity.ToTable("Grupos");
                entity.Property(e => e.IdGrupo).HasColumnType("int").HasColumnName("idGrupo");
                // Grupo1 carries the Grupo column for the same member-name reason as Descuento1.
                // IsRequired makes the column NOT NULL, so a group saved with a null name fails at
                // SaveChanges.
                entity.Property(e => e.Grupo1).IsRequired().HasColumnName("Grupo").IsUnicode(false).HasMaxLength(60);
            });

            modelBuilder.Entity<Importe>(entity =>
            {
                entity.HasKey(e => e.Id).HasName("PK__Importes");
                entity.ToTable("Importes");
                entity.Property(e => e.Id).HasColumnType("bigint");
                // numeric(18,0) keeps no decimal places, unlike the three-decimal quantity columns
                // of Ticket and Pagos.
                entity.Property(e => e.Cantidad).HasColumnType("numeric(18,0)");
                entity.Property(e => e.IdTicket).HasColumnType("bigint");
                entity.Property(e => e.Precio).HasColumnType("float");
                entity.Property(e => e.Total).HasColumnType("float");
            });

            modelBuilder.Entity<MercadoPagoCaja>(entity =>
            {
                // The three MercadoPago tables are keyless even where they have an id column.
                // Their rows are read, never saved, through this context, and EF Core keeps each
                // row returned as its own result.
                entity.HasNoKey();
                entity.ToTable("MercadoPago_Cajas");
                entity.Property(e => e.Caja).IsUnicode(false).HasMaxLength(30);
                entity.Property(e => e.Id).HasColumnType("int").HasColumnName("id");
                entity.Property(e => e.Identificador).IsUnicode(false).HasMaxLength(30);
                entity.Property(e => e.Mac).IsUnicode(false).HasMaxLength(50).HasColumnName("MAC");
            });

            modelBuilder.Entity<MercadoPagoConf>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("MercadoPago_Conf");
                // The property names drop the underscores of Acces_Token, Public_Key and
                // Sponsor_Id, so each column is named explicitly, spelling included.
                entity.Property(e => e.AccesToken).IsUnicode(false).HasMaxLength(150).HasColumnName("Acces_Token");
                entity.Property(e => e.PublicKey).IsUnicode(false).HasMaxLength(150).HasColumnName("Public_Key");
                entity.Property(e => e.SponsorId).HasColumnType("int").HasColumnName("Sponsor_Id");
                entity.Property(e => e.UserId).HasColumnType("int");
            });

            modelBuilder.Entity<MercadoPagoSucursal>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("MercadoPago_Sucursal");
                entity.Property(e => e.Id).HasColumnType("int").HasColumnName("id");
                entity.Property(e => e.Identificador).IsUnicode(false).HasMaxLength(30);
                entity.Property(e => e.Sucursal).IsUnicode(false).HasMaxLength(30);
            });

            modelBuilder.Entity<Mesa>(entity =>
            {
                entity.HasKey(e => e.IdMesa).HasName("PK__Mesas__C26D1DFF4DCBFE86");
                entity.ToTable("Mesas");
                entity.Property(e => e.IdMesa).HasColumnType("bigint").HasColumnName("idMesa");
                entity.Property(e => e.Estatus).HasColumnType("bit").HasColumnName("estatus");
                entity.Property(e => e.IdTicket).HasColumnType("int").HasColumnName("idTicket");
                // nombreMesa is NOT NULL and holds at most 10 characters.
                entity.Property(e => e.NombreMesa).IsRequired().HasColumnName("nombreMesa").IsUnicode(false).HasMaxLength(10);
            });

            modelBuilder.Entity<MovimientosCaja>(entity =>
            {
                // The named constraint sits on a bigint key. IdCaja and IdUsuario here are bigint
                // as well, matching the key of Caja.
                entity.HasKey(e => e.IdMovimiento).HasName("PK__Movimien__881A6AE0AC6E13A6");
                entity.ToTable("MovimientosCaja");
                entity.Property(e => e.IdMovimiento).HasColumnType("bigint");
                entity.Property(e => e.Efectivo).HasColumnType("float");
                entity.Property(e => e.Fecha).HasColumnType("datetime");
                entity.Property(e => e.IdCaja).HasColumnType("bigint");
                entity.Property(e => e.IdUsuario).HasColumnType("bigint");
                entity.Property(e => e.Movimiento).HasColumnType("int");
            });

            modelBuilder.Entity<MovimientosInventario>(entity =>
            {
                // The MovimientosInventario table is keyless and has no DbSet. The inventory
                // movement sets above are MovimientosInventariosProcedimientos and
                // SyncMovimientosInventarios.
                entity.HasNoKey();
                entity.ToTable("MovimientosInventario");
                entity.Property(e => e.Cantidad).HasColumnType("numeric(15,3)");
                entity.Property(e => e.FechaMovimiento).HasColumnType("datetime");
                entity.Property(e => e.Movimiento).HasColumnType("int");
                // NomUsuario here allows only 20 characters, fewer than the 50 of Pagos and
                // Conteos, and it is NOT NULL.
                entity.Property(e => e.NomUsuario).IsRequired().IsUnicode(false).HasMaxLength(20);
            });

            modelBuilder.Entity<Negocio>(entity =>
            {
                // The local key Id is bigint and is separate from IdNegocioOnline, which is an
                // int.
                entity.HasKey(e => e.Id);
                entity.ToTable("Negocio");
                entity.Property(e => e.Id).HasColumnType("bigint");
                entity.Property(e => e.Equipos).HasColumnType("int");
                entity.Property(e => e.Estatus).HasColumnType("bit");
                // Dates copied from the licence server into these datetime columns are rounded to
                // steps of about 3 milliseconds.
                entity.Property(e => e.FechaCierre).HasColumnType("datetime");
                entity.Property(e => e.FechaInicio).HasColumnType("datetime");
                entity.Property(e => e.FechaInstalacion).HasColumnType("datetime");
                entity.Property(e => e.IdNegocioOnline).HasColumnType("int");
                // The licence key is stored as varchar(50). A longer key does not fit and fails at
                // SaveChanges.
                entity.Property(e => e.Licencia).IsUnicode(false).HasMaxLength(50);
                entity.Property(e => e.Nombre).IsRequired().IsUnicode(false).HasMaxLength(50);
                entity.Property(e => e.Sincronizar).HasColumnType("bit").HasColumnName("sincronizar");
                entity.Property(e => e.TipoLicencia).HasColumnType("int");
            });

            modelBuilder.Entity<Pago>(entity =>
            {
                entity.HasKey(e => e.IdPago).HasName("PK__Pagos__FC851A3AF3424E8F");
                entity.ToTable("Pagos");
                entity.Property(e => e.IdPago).HasColumnType("int");
                // Pagos counts items with three decimals in numeric(18,3), the same type used for
                // Ticket.Cantidad.
                entity.Property(e => e.CantidadArticulos).HasColumnType("numeric(18,3)");
                entity.Property(e => e.FechaPago).HasColumnType("datetime");
                entity.Property(e => e.NomUsuario).IsUnicode(false).HasMaxLength(50);
                entity.Property(e => e.Pagode).HasColumnType("int");
                entity.Property(e => e.Proveedor).IsUnicode(false).HasMaxLength(50);
                entity.Property(e => e.TotalPago).HasColumnType("float");
            });

            // Mapped column for column like RecargasSivetel below: every column name is
            // lower-case, and ticket is a bigint.
            modelBuilder.Entity<PagoServiciosSivetel>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("PagoServiciosSivetel");
                entity.Property(e => e.Id).HasColumnType("bigint");
                entity.Property(e => e.Abono).HasColumnType("float").HasColumnName("abono");
                entity.Property(e => e.Cargo).HasColumnType("float").HasColumnName("cargo");
                entity.Property(e => e.Exitosa).HasColumnType("bit").HasColumnName("exitosa");
                entity.Property(e => e.Fecha).HasColumnType("datetime").HasColumnName("fecha");
                entity.Property(e => e.Folio).IsUnicode(false).HasMaxLength(50).HasColumnName("folio");
                entity.Property(e => e.Mensaje).IsUnicode(false).HasMaxLength(200).HasColumnName("mensaje");
                entity.Property(e => e.Monto).HasColumnType("float").HasColumnName("monto");
                entity.Property(e => e.Producto).IsUnicode(false).HasMaxLength(10).HasColumnName("producto");
                entity.Property(e => e.Referencia).IsUnicode(false).HasMaxLength(50).HasColumnName("referencia");
                entity.Property(e => e.RequestId).IsUnicode(false).HasMaxLength(50).HasColumnName("requestId");
                entity.Property(e => e.Saldofinal).HasColumnType("float").HasColumnName("saldofinal");
                entity.Property(e => e.Ticket).HasColumnType("bigint").HasColumnName("ticket");
            });

            modelBuilder.Entity<Procedimientos.ConsDescuentos>(entity =>
            {
                // A key on ID means rows read through ConsDescuentos are tracked, and two rows
                // with the same ID resolve to one object within a context.
                entity.HasKey(e => e.ID);
                entity.ToTable("ConsDescuentos");
                entity.Property(e => e.ID).HasColumnType("int");
                entity.Property(e => e.Descuento).HasColumnType("float");
                // datetime2 covers the full range and precision of DateTime, unlike the datetime
                // columns of the Descuentos table.
                entity.Property(e => e.Inicia).HasColumnType("datetime2");
                entity.Property(e => e.Piezas).HasColumnType("int");
                entity.Property(e => e.Termina).HasColumnType("datetime2");
                entity.Property(e => e.TipoDescuento).HasColumnType("int");
            });

            modelBuilder.Entity<Procedimientos.ConsDetalleReceta>(entity =>
            {
                // Keyless shapes are never tracked. Identical rows returned by a query stay
                // separate results, and the set cannot be saved.
                entity.HasNoKey();
                entity.ToTable("ConsDetalleRecetas");
                entity.Property(e => e.Receta).HasColumnType("int");
            });

            modelBuilder.Entity<Procedimientos.consDetalleVenta>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("ConsDetalleVentas");
                entity.Property(e => e.Precio).HasColumnType("float");
                // Precio and Venta are read as float, so they come back as doubles.
                entity.Property(e => e.Venta).HasColumnType("float");
            });

            modelBuilder.Entity<Procedimientos.ConsProductosFiltro>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("ConsProductosFiltros");
                entity.Property(e => e.Precio).HasColumnType("float");
            });

            modelBuilder.Entity<Procedimientos.consVentasAnio>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("ConsVentasAnios");
                // Year and month are ints and Total is a float, so one row holds one month's
                // total.
                entity.Property(e => e.Anio).HasColumnType("int");
                entity.Property(e => e.Mes).HasColumnType("int");
                entity.Property(e => e.Total).HasColumnType("float");
            });

            modelBuilder.Entity<Procedimientos.MovimientosInventarioProcedimiento>(entity =>
            {
                entity.HasNoKey();
                entity.ToTable("MovimientosInventariosProcedimientos");
                // Fecha is read as datetime2 here, while the MovimientosInventario table stores
                // FechaMovimiento as datetime.
                entity.Property(e => e.Fecha).HasColumnType("datetime2");
                entity.Property(e => e.Movimiento).HasColumnType("int");
            });

            modelBuilder.Entity<Producto>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("Productos");
                entity.Property(e => e.Id).HasColumnType("bigint");
                // The lower-case caducidades column is a bit, so the property is a bool.
                entity.Property(e => e.Caducidades).HasColumnType("bit").HasColumnName("caducidades");
                entity.Property(e => e.Costo).HasColumnType("float");
                entity.Property(e => e.Descripcion).IsUnicode(false).HasMaxLength(200);
                entity.Property(e => e.Existencia).HasColumnType("numeric(15,3)");
                entity.Property(e => e.Gramaje).HasColumnType("bit");
                // IdProducto is also the principal key of the Producto_Grupo link below, which
                // makes it an alternate key. It must be unique, and EF Core refuses to change it
                // on a product it is tracking.
                entity.Property(e => e.IdProducto).IsRequired();
                entity.Property(e => e.Inventario).HasColumnType("bit");
                // The minimum and maximum stock are whole ints, while Existencia keeps three
                // decimals, so comparisons between them mix integer and decimal values.
                entity.Property(e => e.InventarioMax).HasColumnType("int").HasColumnName("inventario_max");
                entity.Property(e => e.InventarioMin).HasColumnType("int").HasColumnName("inventario_min");
                entity.Property(e => e.Marca).IsUnicode(false).HasMaxLength(20);
                entity.Property(e => e.Nombre).IsRequired().IsUnicode(false).HasMaxLength(100);
                entity.Property(e => e.Precio).HasColumnType("float");
                // The column name carries an underscore, so it is mapped explicitly, as
                // Venta_Individual is below.
                entity.Property(e => e.ProductoSecundario).HasColumnName("Producto_Secundario");
                entity.Property(e => e.VentaIndividual).HasColumnType("bit").HasColumnName("Venta_Individual");
            });

            modelBuilder.Entity<ProductoGrupo>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("Producto_Grupo");
                // The link row has its own int key id, separate from the pair of product and group
                // it joins.
                entity.Property(e => e.Id).HasColumnType("int").HasColumnName("id");
                entity.Property(e => e.IdGrupo).HasColumnType("int").HasColumnName("idGrupo");
                entity.Property(e => e.IdProducto).HasColumnName("idProducto");
            });

            modelBuilder.Entity<RecargasSivetel>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("RecargasSivetel");
                entity.Property(e => e.Id).HasColumnType("bigint");
                entity.Property(e => e.Abono).HasColumnType("float").HasColumnName("abono");
                entity.Property(e => e.Cargo).HasColumnType("float").HasColumnName("cargo");
                entity.Property(e => e.Exitosa).HasColumnType("bit").HasColumnName("exitosa");
                entity.Property(e => e.Fecha).HasColumnType("datetime").HasColumnName("fecha");
                entity.Property(e => e.Folio).IsUnicode(false).HasMaxLength(50).HasColumnName("folio");
                entity.Property(e => e.Mensaje).IsUnicode(false).HasMaxLength(200).HasColumnName("mensaje");
                entity.Property(e => e.Monto).HasColumnType("float").HasColumnName("monto");
                entity.Property(e => e.Producto).IsUnicode(false).HasMaxLength(10).HasColumnName("producto");
                entity.Property(e => e.Referencia).IsUnicode(false).HasMaxLength(50).HasColumnName("referencia");
                entity.Property(e => e.RequestId).IsUnicode(false).HasMaxLength(50).HasColumnName("requestId");
                entity.Property(e => e.Saldofinal).HasColumnType("float").HasColumnName("saldofinal");
                entity.Property(e => e.Ticket).HasColumnType("bigint").HasColumnName("ticket");
            });

            modelBuilder.Entity<Receta>(entity =>
            {
                entity.HasKey(e => e.IdReceta).HasName("PK__Recetas__2CEFF1571FDC05B3");
                entity.ToTable("Recetas");
                entity.Property(e => e.IdReceta).HasColumnType("int");
                // Descripcion allows only 20 characters here, against 200 for Productos.
                entity.Property(e => e.Descripcion).IsUnicode(false).HasMaxLength(20);
                entity.Property(e => e.Nombre).IsUnicode(false).HasMaxLength(30);
                entity.Property(e => e.Precio).HasColumnType("float");
            });

            modelBuilder.Entity<Reembolso>(entity =>
            {
                entity.HasKey(e => e.Id);
                // SQL Server refuses OUTPUT on a table with a trigger, so EF Core is told of it.
                entity.ToTable("Reembolsos", t => t.HasTrigger("InsReembolso"));
                entity.Property(e => e.Id).HasColumnType("int");
                entity.Property(e => e.Cantidad).HasColumnType("numeric(15,3)");
                entity.Property(e => e.Descuento).HasColumnType("float");
                entity.Property(e => e.FechaRegistro).HasColumnType("datetime");
                entity.Property(e => e.IdTicket).HasColumnType("bigint");
                entity.Property(e => e.IdUsuario).IsUnicode(false).HasMaxLength(50);
                entity.Property(e => e.Precio).HasColumnType("float");
                entity.Property(e => e.Total).HasColumnType("float");
            });

            modelBuilder.Entity<Sivetel>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("Sivetel");
                entity.Property(e => e.Id).HasColumnType("int");
                entity.Property(e => e.Cuenta).IsUnicode(false).HasMaxLength(50).HasColumnName("cuenta");
                // The account columns cuenta, usuario and pass are each varchar(50).
                entity.Property(e => e.Pass).IsUnicode(false).HasMaxLength(50).HasColumnName("pass");
                entity.Property(e => e.Usuario).IsUnicode(false).HasMaxLength(50).HasColumnName("usuario");
            });

            modelBuilder.Entity<StatusTicket>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.ToTable("StatusTicket");
                entity.Property(e => e.Id).HasColumnType("int").HasColumnName("id");
                // Estatus is text of up to 20 characters, and IdTicket here is an int.
                entity.Property(e => e.Estatus).IsUnicode(false).HasMaxLength(20);
                entity.Property(e => e.IdTicket).HasColumnType("int");
            });

            modelBuilder.Entity<Subgrupo>(entity =>
            {
                entity.HasKey(e => e.IdSubgrupos).HasName("PK__subgrupo__10D7C33C1222CBA6");
                entity.ToTable("subgrupos");
                entity.Property(e => e.IdSubgrupos).HasColumnType("int").HasColumnName("idSubgrupos");
                entity.Property(e => e.IdGrupo).HasColumnType("int").HasColumnName("idGrupo");
                // Subgrupo1 maps the subgrupo column for the member-name reason given at
                // Descuento1, and it is NOT NULL.
                entity.Property(e => e.Subgrupo1).IsRequired().HasColumnName("subgrupo").IsUnicode(false).HasMaxLength(60);
            });

            modelBuilder.Entity<SyncCancelacion>(entity =>
            {
                // Each Sync table keys on a bigint IdSync. Actualizar is a bit flag kept beside
                // the id of the row it refers to.
                entity.HasKey(e => e.IdSync);
                entity.ToTable("SyncCancelaciones");
                entity.Property(e => e.IdSync).HasColumnType("bigint");
                entity.Property(e => e.Actualizar).HasColumnType("bit");
                entity.Property(e => e.IdCancelacion).HasColumnType("bigint");
            });

            modelBuilder.Entity<SyncProducto>(entity =>
            {
                entity.HasKey(e => e.IdSync).HasName("PK__SyncProd__A2386B6F72E50965");
                entity.ToTable("SyncProductos");
                entity.Property(e => e.IdSync).HasColumnType("bigint");
                entity.Property(e => e.Actualizar).HasColumnType("bit");
            });

            modelBuilder.Entity<SyncReembolso>(entity =>
            {
                entity.HasKey(e => e.IdSync);
                entity.ToTable("SyncReembolsos");
                entity.Property(e => e.IdSync).HasColumnType("bigint");
                entity.Property(e => e.Actualizar).HasColumnType("bit");
                entity.Property(e => e.IdReembolso).HasColumnType("bigint");
            });

            modelBuilder.Entity<SyncTicket>(entity =>
            {
                entity.HasKey(e => e.IdSync).HasName("PK__SyncTick__A2386B6FD69AB6C3");
                entity.ToTable("SyncTickets");
                entity.Property(e => e.IdSync).HasColumnType("bigint");
                entity.Property(e => e.Actualizar).HasColumnType("bit");
                entity.Property(e => e.IdTicket).HasColumnType("bigint");
            });

            modelBuilder.Entity<SyncVenta>(entity =>
            {
                entity.HasKey(e => e.IdSync).HasName("PK__SyncVent__A2386B6F42BDD97B");
                entity.ToTable("SyncVentas");
                entity.Property(e => e.IdSync).HasColumnType("bigint");
                entity.Property(e => e.Actualizar).HasColumnType("bit");
                entity.Property(e => e.IdVenta).HasColumnType("bigint");
            });

            modelBuilder.Entity<Ticket>(entity =>
            {
                // Id is the bigint key of each row, while IdTicket is a separate int column.
                entity.HasKey(e => e.Id);
                entity.ToTable("Ticket");
                entity.Property(e => e.Id).HasColumnType("bigint");
                entity.Property(e => e.Cantidad).HasColumnType("numeric(18,3)");
                entity.Property(e => e.Descuento).HasColumnType("float");
                entity.Property(e => e.IdTicket).HasColumnType("int");
                entity.Property(e => e.NombreProducto).IsRequired().IsUnicode(false).HasMaxLength(100);
                entity.Property(e => e.Precio).HasColumnType("float");
                entity.Property(e => e.Total).HasColumnType("float");
            });

            modelBuilder.Entity<TicketCancelacionesReembolso>(entity =>
            {
                entity.HasNoKey();
                // ToView tells migrations not to create or change Ticket_Cancelaciones_Reembolsos.
                // Because the type is keyless, its rows are only read.
                entity.ToView("Ticket_Cancelaciones_Reembolsos");
                // numeric(21,3) is wider than the quantity columns of the tables the view draws
                // on.
                entity.Property(e => e.Cantidad).HasColumnType("numeric(21,3)");
                entity.Property(e => e.Descuento).HasColumnType("float").HasColumnName("descuento");
                entity.Property(e => e.IdTicket).HasColumnType("bigint");
                entity.Property(e => e.Movimiento).IsRequired().IsUnicode(false).HasMaxLength(11);
                entity.Property(e => e.Nombre).IsUnicode(false).HasMaxLength(100);
                entity.Property(e => e.Precio).HasColumnType("float").HasColumnName("precio");
                entity.Property(e => e.Total).HasColumnType("float").HasColumnName("total");
            });

            modelBuilder.Entity<Usuario>(entity =>
            {
                entity.HasKey(e => e.IdUsuario).HasName("PK__Usuarios__5B65BF9745872F1A");
                entity.ToTable("Usuarios");
                entity.Property(e => e.IdUsuario).HasColumnType("int");
                // Activo is NOT NULL text of up to 10 characters, not a bit, so code that reads it
                // compares strings.
                entity.Property(e => e.Activo).IsRequired().IsUnicode(false).HasMaxLength(10);
                entity.Property(e => e.Contrasena).IsRequired().IsUnicode(false).HasMaxLength(200);
                entity.Property(e => e.NomUsuario).IsRequired().IsUnicode(false).HasMaxLength(200);
                entity.Property(e => e.Perfil).IsRequired().IsUnicode(false).HasMaxLength(50);
                // Usuario1 maps the Usuario column, because the property cannot share the Usuario
                // class's name.
                entity.Property(e => e.Usuario1).IsRequired().HasColumnName("Usuario").IsUnicode(false).HasMaxLength(200);
            });

            modelBuilder.Entity<Venta>(entity =>
            {
                entity.HasKey(e => e.IdVenta).HasName("PK__Ventas__BC1240BDCAAA52A2");
                entity.ToTable("Ventas");
                entity.Property(e => e.IdVenta).HasColumnType("int");
                entity.Property(e => e.Efectivo).HasColumnType("float");
                entity.Property(e => e.Fecha).HasColumnType("datetime");
                entity.Property(e => e.IdTicket).HasColumnType("int");
                entity.Property(e => e.IdUsuario).IsUnicode(false).HasMaxLength(50);
                // MercadoPago is a bit flag, while Efectivo, Tarjeta and Transferencia are float
                // amounts, so each sale records its payment split across those columns.
                entity.Property(e => e.MercadoPago).HasColumnType("bit");
                entity.Property(e => e.Tarjeta).HasColumnType("float");
                entity.Property(e => e.TotalVenta).HasColumnType("float");
                entity.Property(e => e.Transferencia).HasColumnType("float");
            });

            // This second block adds the relationships to the ProductoGrupo configured above. It
            // is called after every entity is mapped, so both ends of each link already exist.
            modelBuilder.Entity<ProductoGrupo>(entity =>
            {
                // The link's IdGrupo refers to the group's primary key, and the rows are collected
                // in Grupo.ProductoGrupos.
                entity.HasOne(d => d.IdGrupoNavigation).WithMany(p => p.ProductoGrupos)
                    .HasForeignKey(d => d.IdGrupo)
                    .HasConstraintName("FK_Grupo_GrupoProduct");

                // The link stores the product's IdProducto, not its bigint Id. HasPrincipalKey
                // makes the join use IdProducto on both sides, and the rows are collected in
                // Producto.ProductoGrupos.
                entity.HasOne(d => d.IdProductoNavigation).WithMany(p => p.ProductoGrupos)
                    .HasForeignKey(d => d.IdProducto)
                    .HasPrincipalKey(p => p.IdProducto)
                    .HasConstraintName("FK_Producto_GrupoProduct");
            });

            modelBuilder.Entity<Subgrupo>(entity =>
            {
                // A subgroup refers to its group through IdGrupo, the group's primary key, and the
                // rows are collected in Grupo.Subgrupos.
                entity.HasOne(d => d.IdGrupoNavigation).WithMany(p => p.Subgrupos)
                    .HasForeignKey(d => d.IdGrupo)
                    .HasConstraintName("FK_subgrupos_grupos");
            });

            // The report row with cost and profit extends the sale detail row, but each is read
            // on its own from SQL, so neither is part of a hierarchy.
            modelBuilder.Entity<Procedimientos.consDetalleVentaConCostoGanancia>().HasBaseType((System.Type)null);

            // Called last, so a partial part that implements OnModelCreatingPartial can override
            // anything configured above.
            OnModelCreatingPartial(modelBuilder);
        }

        /// <summary>
        /// A partial method with no implementing part is removed by the compiler together with its
        /// call, so the call above then does nothing.
        /// </summary>
        partial void OnModelCreatingPartial(ModelBuilder modelBuilder);
    }
}
