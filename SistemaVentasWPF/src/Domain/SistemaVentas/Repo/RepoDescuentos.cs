/*
 * Data access for discount records through Entity Framework Core. Each method opens its own
 * SistemaVentasContext, does one read or write, and disposes it, so returned entities are detached
 * and no state is shared between calls. The listing comes from a stored procedure, the others use
 * the Descuentos set, and the active-discount lookup adds a time-of-day check on top of the date
 * range.
 */
using Microsoft.EntityFrameworkCore;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoDescuentos
    {

        public List<ConsDescuentos> consDescuentos()
        {
            List<ConsDescuentos> lstDescuentos = new List<ConsDescuentos>();

            using (SistemaVentasContext ventasContext = new SistemaVentasContext())
            {
                // The procedure's rows are mapped into ConsDescuentos and materialized by ToList
                // before the context is disposed.
                lstDescuentos = ventasContext.ConsDescuentos.FromSqlRaw("exec ConsDescuentos").ToList();
            }

            return lstDescuentos;
        }

        public void EliminarDescuento(int idDescuento)
        {
            using (SistemaVentasContext ventasContext = new SistemaVentasContext())
            {
                Descuento descuento = ventasContext.Descuentos.Find(idDescuento);
                ventasContext.Descuentos.Remove(descuento);
                ventasContext.SaveChanges();
            }
        }

        public void nuevoDescuento(Descuento nDescuento)
        {
            using (SistemaVentasContext ventasContext = new SistemaVentasContext())
            {
                ventasContext.Descuentos.Add(nDescuento);
                ventasContext.SaveChanges();
            }
        }

        public Descuento actDescuento(Descuento actDescuento)
        {
            using (SistemaVentasContext ventasContext = new SistemaVentasContext())
            {
                // Update marks the whole entity as modified, so every column is written, not only
                // changed ones.
                ventasContext.Descuentos.Update(actDescuento);
                ventasContext.SaveChanges();
            }

            return actDescuento;
        }

        public Descuento busPorId(int IdDescuento)
        {
            Descuento descuento = new Descuento();
            using (SistemaVentasContext ventasContext = new SistemaVentasContext())
            {
                // Find yields null when no row has this key, replacing the empty Descuento created
                // above.
                descuento = ventasContext.Descuentos.Find(IdDescuento);
            }

            return descuento;
        }

        public Descuento buscarDescuentoActivoPorProducto(string idProducto)
        {
            Descuento descuento = new Descuento();
            using (SistemaVentasContext ventasContext = new SistemaVentasContext())
            {
                // Among discounts whose date range covers now, the one with the earliest start is
                // chosen.
                descuento = ventasContext.Descuentos.Where(d => d.IdProducto == idProducto && d.FechaInicio <= DateTime.Now
                && d.FechaFin >= DateTime.Now).OrderBy(d=>d.FechaInicio).FirstOrDefault();

                if (descuento != null)
                {
                    // Parsing "HH:mm" gives today's date with that time, so only the daily window
                    // is compared. Example: start 09:00, end 18:00, now 20:15 fails the check
                    // below.
                    DateTime hd = DateTime.Parse(descuento.FechaInicio.ToString("HH:mm"));
                    DateTime hh = DateTime.Parse(descuento.FechaFin.ToString("HH:mm"));
                    DateTime hc = DateTime.Parse(DateTime.Now.ToString("HH:mm"));
                    if (!(hd <= hc && hh >= hc))
                    {
                        // Outside the daily window the caller gets an empty Descuento, whereas no
                        // date match leaves null.
                        descuento = new Descuento();
                    }
                }
            }

            return descuento;
        }
    }
}
