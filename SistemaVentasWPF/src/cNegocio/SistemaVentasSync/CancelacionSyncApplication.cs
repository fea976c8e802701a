/*
 * Converts local cancellation records into the cloud-side Cancelacion shape, tagged with the
 * online business id, and hands them to RepoCancelacionesSync to insert or update; the two query
 * methods pass straight through to the same repository.
 */
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.Domain.SistemaVentasSync.EF;
using SistemaVentasWPF.Domain.SistemaVentasSync.Repositorios;
using System;
using System.Collections.Generic;
using VentasEF = SistemaVentasWPF.Domain.SistemaVentas.EF;

namespace SistemaVentasWPF.cNegocio.SistemaVentasSync
{
    public class CancelacionSyncApplication
    {
        RepoCancelacionesSync repoCancelacionesSync = new RepoCancelacionesSync();
       
        public CancelacionSyncApplication()
        {
        }

        /// <summary>
        /// Lists the cancellations the repository holds for the given online business id.
        /// </summary>
        public List<Cancelacion> ConsultarCancelaciones(int IdNegocioOnline)
        {
            return repoCancelacionesSync.ConsultarCancelaciones(IdNegocioOnline);
        }

        public Cancelacion consultarCancelacion(long idCancelacion, int IdNegocioOnline)
        {
            return repoCancelacionesSync.ConsultarCancelacion(idCancelacion, IdNegocioOnline);
        }

        /// <summary>
        /// The casts convert the local field types to the cloud ones; where a source field is
        /// nullable, a null in Cantidad, Precio, Total, Descuento, FechaRegistro or IdTicket makes
        /// its cast throw before the repository is reached. The local Id is carried over as
        /// IdCancelacion.
        /// </summary>
        public Cancelacion actualizarCancelacion( VentasEF.Cancelacione Cancelacion, int IdNegocioOnline)
        {
            SistemaVentasWPF.Domain.SistemaVentasSync.EF.Cancelacion ticktePush = new SistemaVentasWPF.Domain.SistemaVentasSync.EF.Cancelacion();
            ticktePush.Cantidad = (decimal)Cancelacion.Cantidad;
            ticktePush.IdProducto = Cancelacion.IdProducto;
            ticktePush.Precio = (decimal)Cancelacion.Precio;
            ticktePush.Total = (decimal)Cancelacion.Total;
            ticktePush.Descuento = (decimal)Cancelacion.Descuento;
            // IdNegocio comes from the caller, not from the local record.
            ticktePush.IdNegocio = IdNegocioOnline;
            ticktePush.IdCancelacion = Cancelacion.Id;
            ticktePush.FechaRegistro = (DateTime)Cancelacion.FechaRegistro;
            ticktePush.IdTicket = (long)Cancelacion.IdTicket;
            ticktePush.IdUsuario = Cancelacion.IdUsuario;
          
            return repoCancelacionesSync.actualizarCancelacion(ticktePush);
        }
        
        /// <summary>
        /// Builds the same object as actualizarCancelacion; only the repository call differs,
        /// inserting instead of updating.
        /// </summary>
        public Cancelacion registrarCancealcion(VentasEF.Cancelacione Cancelacion, int IdNegocioOnline)
        {
            SistemaVentasWPF.Domain.SistemaVentasSync.EF.Cancelacion ticktePush = new SistemaVentasWPF.Domain.SistemaVentasSync.EF.Cancelacion();
            ticktePush.Cantidad = (decimal)Cancelacion.Cantidad;
            ticktePush.IdProducto = Cancelacion.IdProducto;
            ticktePush.Precio = (decimal)Cancelacion.Precio;
            ticktePush.Total = (decimal)Cancelacion.Total;
            ticktePush.Descuento = (decimal)Cancelacion.Descuento;
            ticktePush.IdNegocio = IdNegocioOnline;
            ticktePush.IdCancelacion = Cancelacion.Id;
            ticktePush.FechaRegistro = (DateTime)Cancelacion.FechaRegistro;
            ticktePush.IdTicket = (long)Cancelacion.IdTicket;
            ticktePush.IdUsuario = Cancelacion.IdUsuario;
           
            return repoCancelacionesSync.registrarCancelacion(ticktePush);


        }
    }
}
