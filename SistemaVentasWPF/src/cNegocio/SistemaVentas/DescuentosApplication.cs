/*
 * Converts between the discount form view model and the Descuento entity, and fills a readable
 * description for each listed discount. Storage and lookups are delegated to RepoDescuentos. Dates
 * and times reach the form as separate fields and are joined back into one DateTime when a
 * discount is saved.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using SistemaVentasWPF.Domain.SistemaVentas.Repo;
using SistemaVentasWPF.ViewModel;
using System;
using System.Collections.Generic;

namespace SistemaVentasWPF.cNegocio.SistemaVentas
{
    public class DescuentosApplication
    {
        RepoDescuentos repoDescuentos = new RepoDescuentos();
        /// <summary>
        /// Descriptions are written onto the repository's own result objects before the list is
        /// returned.
        /// </summary>
        public List<ConsDescuentos> consDescuentos()
        {
            List<ConsDescuentos> descuentos = repoDescuentos.consDescuentos();
            foreach (var item in descuentos)
            {
                // Codes: 1 is an amount per piece, 2 is an amount per group of pieces, 3 is a
                // percentage for a number of pieces, and 4 is a percentage per piece. For example,
                // type 2 with Descuento 10 and Piezas 3 gives "$10 por 3 piezas". Any other code
                // leaves TipodeDescuento as the repository set it.
                switch (item.TipoDescuento)
                {
                    case 1:
                        item.TipodeDescuento = "$" + item.Descuento.ToString() + " por pieza";
                        break;
                    case 2:
                        item.TipodeDescuento = "$" + item.Descuento.ToString() + " por "+item.Piezas+" piezas";
                        break;
                    case 3:
                        item.TipodeDescuento = "por "+item.Piezas+" piezas, descuento del "+item.Descuento+"%";
                        break;
                    case 4:
                        item.TipodeDescuento = "por pieza, descuento del " + item.Descuento + "%";
                        break;
                    default:
                        break;
                }
            }
                return descuentos;
        }
        public void eliminarDescuento(int idDescuento)
        {
            repoDescuentos.EliminarDescuento(idDescuento);
        }
        public void nuevoDescueto(vmFormularioDescuento descuento)
        {
            Descuento descuentoN = new Descuento();
            descuentoN.IdProducto = descuento.idProducto;
            descuentoN.TipoDescuento = descuento.tipoDescuento;
            descuentoN.Piezas = descuento.piezas;
            descuentoN.Descuento1 = descuento.descuento;
            // The date part is formatted with a trailing space, and the form's time text such as
            // "09:30" is appended. The result is then parsed using the current culture, so
            // horaInicio and horaFin must hold a parsable time.
            descuentoN.FechaInicio = Convert.ToDateTime( descuento.fechaInicio.ToString("yyyy/MM/dd ") + descuento.horaInicio);
            descuentoN.FechaFin = Convert.ToDateTime(descuento.fechaFin.ToString("yyyy/MM/dd ") + descuento.horaFin);
            descuentoN.IdGrupo = descuento.IdGrupo;
            repoDescuentos.nuevoDescuento(descuentoN);
        }
        /// <summary>
        /// Builds a fresh entity carrying the form's id, so the repository receives values from the
        /// form rather than a loaded entity.
        /// </summary>
        public Descuento actualizarDescuento(vmFormularioDescuento descuento)
        {
            Descuento descuentoN = new Descuento();
            descuentoN.IdDescuento = descuento.idDescuento;
            descuentoN.IdProducto = descuento.idProducto;
            descuentoN.TipoDescuento = descuento.tipoDescuento;
            descuentoN.Piezas = descuento.piezas;
            descuentoN.Descuento1 = descuento.descuento;
            descuentoN.FechaInicio = Convert.ToDateTime(descuento.fechaInicio.ToString("yyyy/MM/dd ") + descuento.horaInicio);
            descuentoN.FechaFin = Convert.ToDateTime(descuento.fechaFin.ToString("yyyy/MM/dd ") + descuento.horaFin);
            return repoDescuentos.actDescuento(descuentoN);
        }
        /// <summary>
        /// Inverse of the save mapping: each DateTime is split back into a date and an HH:mm
        /// string, so the form round-trips through nuevoDescueto or actualizarDescuento.
        /// </summary>
        public vmFormularioDescuento buscarDescuento_VM(int idDescuento)
        {
            vmFormularioDescuento descuento = new vmFormularioDescuento();
            Descuento info = repoDescuentos.busPorId(idDescuento);
            descuento.idDescuento = info.IdDescuento;
            descuento.descuento = info.Descuento1;
            descuento.tipoDescuento = info.TipoDescuento;
            descuento.idProducto = info.IdProducto;
            descuento.fechaInicio = info.FechaInicio;
            descuento.fechaFin = info.FechaFin;
            descuento.horaInicio= info.FechaInicio.ToString("HH:mm");
            descuento.horaFin = info.FechaFin.ToString("HH:mm");
            // Piezas must have a value here; .Value throws when it is null.
            descuento.piezas = info.Piezas.Value;
            descuento.IdGrupo = info.IdGrupo;
            return descuento;
        }
        public Descuento buscarDescuento(int idDescuento)
        {
            return repoDescuentos.busPorId(idDescuento);
        }
        public Descuento buscarDescuentoActivoPorProducto(string idProducto)
        {
            return repoDescuentos.buscarDescuentoActivoPorProducto(idProducto);
        }
    }
}
