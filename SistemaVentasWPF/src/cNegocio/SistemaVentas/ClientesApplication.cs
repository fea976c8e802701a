/*
 * Loads every client row into a list through a short-lived context that is disposed when the call
 * returns.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;
using System.Linq;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class ClientesApplication
    {
        public List<Cliente> Clientes()
        {
            using (SistemaVentasContext Context = new SistemaVentasContext())
            {
                return Context.Clientes.ToList();
            }
        }
    }
}
