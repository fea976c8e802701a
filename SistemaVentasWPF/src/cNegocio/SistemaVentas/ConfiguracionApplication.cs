/*
 * Saves or reads the general configuration, opening a fresh context for each call so that no
 * tracked entities outlive it.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Linq;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
   public class ConfiguracionApplication
    {
        public void GuardarConfiguracion(ConfiguracionGeneral conf)
        {
            using (SistemaVentasContext _context = new SistemaVentasContext())
            {
                // An id of 0 marks a row not yet stored, so it is inserted; any other id updates
                // the whole entity.
                if (conf.IdConfiguracion != 0)
                {
                    _context.ConfiguracionGenerals.Update(conf);
                }
                else
                {
                    _context.ConfiguracionGenerals.Add(conf);
                }
                _context.SaveChanges();
            }
        }
        public ConfiguracionGeneral ObtenerConfiguracion()
        {
            using (SistemaVentasContext _context = new SistemaVentasContext())
            {
                // Returns the first row in whatever order the database gives, or null when the
                // table is empty.
                var conf = _context.ConfiguracionGenerals.Take(1).FirstOrDefault();
                return conf;
            }
        }
    }
}
