/*
 * Reads and writes sales and payment rows, opening a new SistemaVentasContext inside each method.
 * RegistrarVenta inserts a sale in a transaction and returns its IdVenta by looking the sale up
 * through IdTicket. ActualizarVenta overwrites a stored sale with the given object. The read
 * methods return all sales, sales within a date range, a single sale by ticket or by id, and
 * monthly totals for one year computed by raw SQL.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using Microsoft.EntityFrameworkCore;
using static System.Linq.Queryable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public class RepoVentas
    {

        public List<Venta> consVentas()
        {
            List<Venta> lista = new List<Venta>();
            using (SistemaVentasContext ctx=new SistemaVentasContext())
            {
                // ToList returns an empty list when there are no sales.
                List<Venta>? result = ctx.Ventas.ToList();
                if (result != null)
                {
                    lista = result;
                }
            }
            return lista;
        }
        public long RegistrarVenta(Venta nVenta)
        {
            using (var ctx=new SistemaVentasContext())
            {

                using (var trans = ctx.Database.BeginTransaction())
                {
                    try
                    {
                        ctx.Ventas.Add(nVenta);
                        ctx.SaveChanges();                        
                        trans.Commit();                       
                        // After the commit, the sale is found again by IdTicket, and the IdVenta
                        // of the first match is returned.
                        return ctx.Ventas.Where(v => v.IdTicket==nVenta.IdTicket).FirstOrDefault().IdVenta;
                    }
                    catch 
                    {
                        // Any error rolls the transaction back and is replaced by a generic
                        // message, so the original exception is not passed on.
                        trans.Rollback();
                        throw new Exception("Ocurrió un error al registrar la venta");
                    }
                }
            }
          
        }
        public Venta ActualizarVenta(Venta actVenta)
        {
            Venta venta = new Venta();
            using (var ctx=new SistemaVentasContext())
            {
                // Update attaches the object and marks all its properties modified, so every
                // column is written from actVenta. The same instance is returned.
                ctx.Ventas.Update(actVenta);
                venta = actVenta;
                ctx.SaveChanges();               
            }
            return venta;
        }
        public List<Venta> consultarVentasPorFechas(DateTime desde, DateTime hasta)
        {
            List<Venta> ventas = new List<Venta>();
            using (var ctx=new SistemaVentasContext())
            {
                // Both bounds are inclusive and compared to the full date-time, so a hasta at
                // midnight leaves out that day's later sales.
                ventas = ctx.Ventas.Where(v=> v.Fecha >= desde && v.Fecha <= hasta).ToList();
            }
            return ventas;
        }
        public List<consVentasAnio> VentasPorAnio(bool actual=true)
        {
            List<consVentasAnio> ventas = new List<consVentasAnio>();
            using (var ctx=new SistemaVentasContext())
            {
                // The year comes from the local clock; actual=false selects the previous calendar
                // year.
                int anio = DateTime.Now.Year;
                if (actual==false)
                {
                    anio = DateTime.Now.AddYears(-1).Year;
                }

                // Yields one row per month that has sales, so months without sales are absent. The
                // year is passed as a parameter.
                ventas=ctx.ConsVentasAnios.FromSqlRaw(@"select sum(v.TotalVenta) as Total,YEAR(fecha) as Anio,Month(fecha) AS Mes from ventas v where YEAR(fecha) = {0} group by MONTH(fecha),YEAR(fecha)", anio).ToList();
            }
            return ventas;
        }
        public Venta consVentaPorIdTicket(int idTicket)
        {
            Venta venta = new Venta();
            using (var ctx=new SistemaVentasContext())
            {
                // Null when no sale has this ticket.
                venta = ctx.Ventas.Where(v=> v.IdTicket==idTicket).FirstOrDefault();
            }
            return venta;
        }
        public Venta ConsVentaPorIdVenta(int idVenta)
        {
            Venta venta = new Venta();
            using (var ctx=new SistemaVentasContext())
            {
                // Null when no sale has this IdVenta.
                venta = ctx.Ventas.Where(v => v.IdVenta == idVenta).FirstOrDefault();
            }
            return venta;
        }
        public void RegistrarVentaImporte(Importe importe)
        {
            using (var ctx =new SistemaVentasContext())
            {
                // Inserts the payment row right away, in its own context and with no transaction.
                ctx.Importes.Add(importe);
                ctx.SaveChanges();
            }
        }
        public void ImportesPorPagar()
        {
            using(var ctx=new SistemaVentasContext())
            {
                var query = from importe in ctx.Importes
                            join producto in ctx.Productos
                            on importe.IdProducto equals producto.IdProducto
                            select new {importe,producto};
               
            }
        }
    }
}
