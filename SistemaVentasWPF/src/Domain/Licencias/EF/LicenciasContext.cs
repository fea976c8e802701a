using Microsoft.EntityFrameworkCore;

namespace SistemaVentasWPF.Domain.Licencias.EF
{
    /// <summary>
    /// The licence server's database: the keys and the businesses registered under them.
    /// </summary>
    public partial class LicenciasContext : DbContext
    {
        public virtual DbSet<Licencia> Licencias { get; set; }
        public virtual DbSet<Negocio> Negocios { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseSqlServer("Server=sql-licencias.example;Database=Licencias;User Id=licencias;Password=<LICENCIAS_DB_PASSWORD>;TrustServerCertificate=True");
            }
        }
    }
}
