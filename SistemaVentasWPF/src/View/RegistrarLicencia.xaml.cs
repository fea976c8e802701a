/*
 * Registers a typed license key for a business in two stores. The key is first looked up with
 * consultarDetalleLicencia, then checked against any business already tied to it in the licensing
 * store. If it may be used, a business record is created there first, and a local sales-system
 * copy is then built from the created record. The order matters because the local copy takes its
 * dates and IdNegocioOnline from the record that was just created.
 */
using SistemaVentasWPF.cNegocio.Licencias;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.Licencias.EF;
using System.Windows;

namespace SistemaVentasWPF.View
{
    /// <summary>
    /// Lógica de interacción para RegistrarLicencia.xaml
    /// </summary>
    public partial class RegistrarLicencia : Window
    {
        #region Instancias
        /// <summary>
        /// negocioApplication saves the sales-system Negocio entity, while Li_NegocioApplication
        /// reads and writes the licensing Negocio entity.
        /// </summary>
        private readonly NegocioApplication negocioApplication = new NegocioApplication();
        private readonly LicenciasApplication licenciasApplication = new LicenciasApplication();
        private readonly Li_NegocioApplication Li_NegocioApplication = new Li_NegocioApplication();
        #endregion

        public RegistrarLicencia()
        {
            InitializeComponent();
        }

        #region Eventos
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // This flag becomes true only at the end of the successful path, so every other
            // outcome falls through to the rejection message.
            bool licenciaValida = false;

            Licencia licencia = licenciasApplication.consultarDetalleLicencia(txtLicencia.Text);
            if (licencia != null)
            {
                Negocio negocioOnline = Li_NegocioApplication.detalleNegocio(txtLicencia.Text);
                // Registration goes ahead when no business uses this key yet, or when the existing
                // one is inactive and its FechaCierre is before today; an active business, or one
                // closing today or later, is rejected.
                if ((negocioOnline != null && negocioOnline.Estatus == false && negocioOnline.FechaCierre < System.DateTime.Today) || negocioOnline == null)
                {
                    /* Insertar el registro localmente con las mismas llaves que las generadas en licencias para
                     * que no haya problemas en la sincronizacion*/
                    Negocio negocioOnline2 = Li_NegocioApplication.registrarNegocio(new Negocio
                    {
                        Licencia = txtLicencia.Text,
                        Nombre = txtNombreNegocio.Text,
                        FechaInicio = System.DateTime.Today,
                        FechaInstalacion = System.DateTime.Now,
                        FechaCierre = System.DateTime.Now.AddDays(licencia.Dias),
                        Equipos = licencia.Equipos,
                        Estatus = true,
                        Sincronizar = false,
                        TipoLicencia = licencia.TipoLicencia,
                    });

                    /*Se hace la conversion de la entidad de licencias a sistema de ventas, 
                     * el proceso se hace para no modificar el contenido del dbContext generado con entity framework, */
                    var negocioLocal = new SistemaVentasWPF.Domain.SistemaVentas.EF.Negocio()
                    {
                        Licencia = txtLicencia.Text.ToLower(),
                        Nombre = txtNombreNegocio.Text,
                        FechaInicio = negocioOnline2.FechaInicio,
                        FechaInstalacion = negocioOnline2.FechaInstalacion,
                        FechaCierre = negocioOnline2.FechaCierre,
                        Equipos = licencia.Equipos,
                        Estatus = true,
                        Sincronizar = false,
                        TipoLicencia = licencia.TipoLicencia,
                        IdNegocioOnline = negocioOnline2.IdNegocio
                    };
                    // The local key is lower-cased while the licensing record keeps the key as
                    // typed. FechaCierre is copied from the licensing record, which set it to now
                    // plus licencia.Dias, so a 30-day license closes 30 days after registration.
                    negocioApplication.RegistrarNegocio(negocioLocal);

                    MessageBox.Show("Licencia registrada");
                    licenciaValida = true;
                }
            }

            if (!licenciaValida)
            {
                MessageBox.Show("Licencia no es válida, favor de validar con tu proveedor del sistema.");
            }
        }
        #endregion
    }
}
