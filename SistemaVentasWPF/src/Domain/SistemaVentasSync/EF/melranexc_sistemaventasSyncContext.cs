using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace SistemaVentasWPF.Domain.SistemaVentasSync.EF
{
    /// <summary>
    /// The cloud sync database that every till reaches directly: products, ticket lines, sales,
    /// cancellations, refunds and the online users, each row keyed by its business.
    /// </summary>
    public partial class melranexc_sistemaventasSyncContext : DbContext
    {
        public melranexc_sistemaventasSyncContext()
        {
        }

        public melranexc_sistemaventasSyncContext(DbContextOptions<melranexc_sistemaventasSyncContext> options)
            : base(options)
        {
        }

        public virtual DbSet<Producto> Productos { get; set; }
        public virtual DbSet<Cancelacion> Cancelaciones { get; set; }
        public virtual DbSet<Reembolso> Reembolsos { get; set; }
        public virtual DbSet<Ticket> Tickets { get; set; }
        public virtual DbSet<Venta> Ventas { get; set; }
        public virtual DbSet<Usuario> Usuarios { get; set; }
        public virtual DbSet<NegocioUsuario> NegocioUsuarios { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseSqlServer("Server=sql-sync.example;Database=melranexc_sistemaventas;User Id=melranexc_sistemaventas;Password=<SYNC_DB_PASSWORD>;TrustServerCertificate=True")
                    // No migrations exist for this database, so Migrate must not take the model
                    // for pending changes.
                    .ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
            }
        }
    }
}
