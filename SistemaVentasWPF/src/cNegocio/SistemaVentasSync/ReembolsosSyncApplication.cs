/*
 * Turns local refund records into the cloud Reembolso shape, stamped with the online business id,
 * and passes them to RepoReembolsosSync to insert or update; the lookups pass straight through.
 */
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios;
using System;
using System.Collections.Generic;
using VentasEF = SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.cNegocio.SistemaVentasSync
{
    public class ReembolsosSyncApplication
    {
        RepoReembolsosSync repoReembolsosSync = new RepoReembolsosSync();

        public ReembolsosSyncApplication()
        {
        }

        /// <summary>
        /// ConsultarReembolso returns the list for the business; consultarReembolso, differing only
        /// in case, fetches one by id.
        /// </summary>
        public List<Reembolso> ConsultarReembolso(int IdNegocioOnline)
        {
            return repoReembolsosSync.ConsultarReembolsos(IdNegocioOnline);
        }

        public Reembolso consultarReembolso(long idReembolso, int IdNegocioOnline)
        {
            return repoReembolsosSync.ConsultarReembolso(idReembolso, IdNegocioOnline);
        }

        /// <summary>
        /// The casts convert the local field types to the cloud ones; where a source field is
        /// nullable, a null in Cantidad, Precio, Total, Descuento, FechaRegistro or IdTicket makes
        /// its cast throw. The local Id is carried over as IdReembolso.
        /// </summary>
        public Reembolso actualizarReembolso( VentasEF.Reembolso Reembolso, int IdNegocioOnline)
        {
            Reembolso ticktePush = new Reembolso();
            ticktePush.Cantidad = (decimal)Reembolso.Cantidad;
            ticktePush.IdProducto = Reembolso.IdProducto;
            ticktePush.Precio = (decimal)Reembolso.Precio;
            ticktePush.Total = (decimal)Reembolso.Total;
            ticktePush.Descuento = (decimal)Reembolso.Descuento;
            ticktePush.IdNegocio = IdNegocioOnline;
            ticktePush.IdReembolso = Reembolso.Id;
            ticktePush.FechaRegistro = (DateTime)Reembolso.FechaRegistro;
            ticktePush.IdTicket = (long)Reembolso.IdTicket;
            ticktePush.IdUsuario = Reembolso.IdUsuario;
           

            return repoReembolsosSync.actualizarReembolso(ticktePush);
        }

        /// <summary>
        /// Builds the same object as actualizarReembolso and inserts it through registrarReembolso
        /// instead of updating.
        /// </summary>
        public Reembolso registrarCancealcion(VentasEF.Reembolso Reembolso, int IdNegocioOnline)
        {
            Reembolso ticktePush = new Reembolso();
            ticktePush.Cantidad = (decimal)Reembolso.Cantidad;
            ticktePush.IdProducto = Reembolso.IdProducto;
            ticktePush.Precio = (decimal)Reembolso.Precio;
            ticktePush.Total = (decimal)Reembolso.Total;
            ticktePush.Descuento = (decimal)Reembolso.Descuento;
            ticktePush.IdNegocio = IdNegocioOnline;
            ticktePush.IdReembolso = Reembolso.Id;
            ticktePush.FechaRegistro = (DateTime)Reembolso.FechaRegistro;
            ticktePush.IdTicket = (long)Reembolso.IdTicket;
            ticktePush.IdUsuario = Reembolso.IdUsuario;
           
            return repoReembolsosSync.registrarReembolso(ticktePush);
        }
    }
}
