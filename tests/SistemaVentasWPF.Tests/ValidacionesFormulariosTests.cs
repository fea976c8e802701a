/*
 * Tests the form-validation rules by building a passing view model, breaking one field, and
 * checking the boolean flag or the exact message reported. Product and discount cases start from
 * factory methods that return a known-good object. Each later case changes one thing from that
 * state. Messages are compared verbatim, so rewording a rule in a view model breaks these tests.
 */
using System;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.ViewModel;
using SistemaVentasWPF.ViewModel.Modal;
using SistemaVentasWPF.ViewModel.observables;
using Xunit;

namespace SistemaVentasWPF.Tests
{
    /// <summary>
    /// The rules behind the catalogue and payment forms, reached through the view models the
    /// forms bind: each form reports its first failing rule.
    /// </summary>
    public class ValidacionesFormulariosTests
    {
        /// <summary>
        /// Returns a new product that passes every rule on each call, so a change in one case never
        /// leaks into another.
        /// </summary>
        private static ProductoObs ProductoValido() => new ProductoObs
        {
            IdProducto = "750100",
            Nombre = "Refresco de cola",
            Precio = 18,
            Costo = 12,
            Marca = "Cola"
        };

        [Fact]
        public void Producto_CompletoPasa()
        {
            // An empty string, not null, is what signals that no rule failed.
            Assert.Equal("", ProductoValido().MensajeError);
        }

        [Theory]
        [InlineData("IdProducto", "Indica un código correcto")]
        [InlineData("NombreCorto", "El nombre es muy corto")]
        [InlineData("Precio", "Indica un precio correcto")]
        [InlineData("Costo", "Indica un costo correcto")]
        [InlineData("Marca", "Indica una marca")]
        public void Producto_CadaReglaDetieneElGuardado(string campo, string mensaje)
        {
            var producto = ProductoValido();
            // Each branch breaks exactly one field. "NombreCorto" is only a case label: it sets
            // the three-letter name "Pan", which the name rule rejects as too short.
            switch (campo)
            {
                case "IdProducto": producto.IdProducto = ""; break;
                case "NombreCorto": producto.Nombre = "Pan"; break;
                case "Precio": producto.Precio = 0; break;
                case "Costo": producto.Costo = 0; break;
                case "Marca": producto.Marca = ""; break;
            }
            Assert.Equal(mensaje, producto.MensajeError);
        }

        [Fact]
        public void Producto_SecundarioSoloConVentaIndividual()
        {
            var producto = ProductoValido();
            // Turning on individual sale makes the secondary product required. The valid product
            // has none, so that rule now fails.
            producto.VentaIndividual = true;
            Assert.Equal("Indica un producto secundario correcto", producto.MensajeError);

            producto.ProductoSecundario = "750101";
            Assert.Equal("", producto.MensajeError);
        }

        /// <summary>
        /// Type 1 with a seven-day range passes without pieces or a group, which the other discount
        /// cases then add.
        /// </summary>
        private static vmFormularioDescuento DescuentoValido() => new vmFormularioDescuento
        {
            idProducto = "750100",
            tipoDescuento = 1,
            descuento = 10,
            fechaInicio = DateTime.Today,
            fechaFin = DateTime.Today.AddDays(7)
        };

        [Fact]
        public void Descuento_PorProductoPasaYPorGrupoPideElGrupo()
        {
            var descuento = DescuentoValido();
            Assert.True(descuento.formularioOk);

            // Switching to groups makes a group required, even though a product id is already set.
            descuento.UsaGrupos = true;
            Assert.False(descuento.formularioOk);
            Assert.Equal("INDICA UN GRUPO", descuento.mensajeError);

            descuento.Grupo = new Grupo { IdGrupo = 2, Grupo1 = "Bebidas" };
            Assert.True(descuento.formularioOk);
        }

        [Fact]
        public void Descuento_PiezasSoloParaTiposPorPiezas()
        {
            var descuento = DescuentoValido();
            // Type 2 asks for pieces. The factory leaves them unset, so that rule fails until
            // piezas is given a value.
            descuento.tipoDescuento = 2;
            Assert.Equal("INDICA LAS PIEZAS PARA APLICAR DESCUENTO", descuento.mensajeError);

            descuento.piezas = 3;
            Assert.True(descuento.formularioOk);
        }

        [Fact]
        public void Descuento_InicioDebeSerAntesDelFin()
        {
            var descuento = DescuentoValido();
            // Equal dates are rejected, so the start must fall strictly before the end.
            descuento.fechaFin = descuento.fechaInicio;

            Assert.Equal("FECHA INICIO NO PUEDE SER MAYOR A FECHA FIN", descuento.mensajeError);
        }

        [Fact]
        public void DetalleReceta_PideCantidadYLuegoProducto()
        {
            var detalle = new vmDetalleReceta { idProducto = "750100" };
            // With a product set but no quantity, the quantity message is the one reported.
            Assert.Equal("INGRESA UNA CANTIDAD VÁLIDA", detalle.mensajeError);

            // A fractional quantity such as 0.5 is accepted.
            detalle.cantidad = 0.5m;
            Assert.True(detalle.formularioOk);

            detalle.idProducto = "";
            Assert.Equal("INGRESA UN PRODUCTO VÁLIDO", detalle.mensajeError);
        }

        [Fact]
        public void Pago_PideMontoYConcepto()
        {
            var pago = new vmFormularioPago();
            Assert.False(pago.validar());

            pago.Monto = 150;
            pago.ConceptoGasto = new ConceptoGasto { IdConcepto = 2, NombreConcepto = "Importes" };
            Assert.True(pago.validar());

            // The earlier passing check shows a new instance already holds a caja. Clearing it
            // fails validation on its own.
            pago.caja = null;
            Assert.False(pago.validar());
        }

        [Fact]
        public void PagoServicio_PideServicioReferenciaYMontoPositivo()
        {
            // The service is picked last, as the form allows.
            var pago = new vmPagosServiciosSivetel { Referencia = "0123456789", Monto = 150 };
            // A reference and a positive amount are not enough while no service is chosen.
            Assert.False(pago.formularioOk);

            pago.Servicio = new SistemaVentasWPF.cNegocio.Modelos.Data { codigo = "TELMEX", nombre = "Telmex" };
            Assert.True(pago.formularioOk);

            // A negative amount fails with the amount message rather than a generic one.
            pago.Monto = -50;
            Assert.Equal("INDICA UN MONTO MAYOR A 0", pago.mensajeError);

            pago.Monto = 150;
            // With the amount restored, an empty reference by itself fails the form.
            pago.Referencia = "";
            Assert.False(pago.formularioOk);
        }
    }
}
