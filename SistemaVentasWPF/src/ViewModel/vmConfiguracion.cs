/*
 * Backs a settings screen: it loads printer, ticket, commission, discount, scale, cash-drawer and
 * table options from the application settings, lets the user edit them, and writes them back to
 * both the settings and a stored configuration record. Ticket header and footer positions travel
 * as a flat JSON object whose members are kept in the settings as separate string entries;
 * consultarTodo joins them into the object and Guardar splits it again. Turning off a header or
 * footer switch marks its position as -1. The class also manages product groups, loading groups
 * and products through started tasks and reloading a group's products whenever the selection or
 * its contents change.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using SistemaVentasWPF.cNegocio.SistemaVentas;
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using SistemaVentasWPF.Domain.SistemaVentas.EF.Procedimientos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SistemaVentasWPF.ViewModel
{
    public class vmConfiguracion : ObservableBase
    {
        /// <summary>
        /// Every group query, add, rename and delete in this class goes through this instance.
        /// </summary>
        GruposApplication gruposApplication = new GruposApplication();
        ProductosApplication productosApplication = new ProductosApplication();
        public vmConfiguracion()
        {

        }
        List<Grupo> grupos;

        /// <summary>
        /// Fills the screen from the settings. Groups and all products load asynchronously and
        /// arrive after this method returns.
        /// </summary>
        public void consultarTodo()
        {

            ConsGrupos();
            // Each stored entry is one member of the object, such as "Logo":1. Joined with commas
            // and wrapped in braces, the entries form the JSON text deserialized below.
            var arrayEncabezado = Properties.Settings.Default.Encabezado.Cast<string>().ToArray();
            var arrayPie = Properties.Settings.Default.PiedePagina.Cast<string>().ToArray();

            Encabezado = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + String.Join(",", arrayEncabezado) + "}");
            Pie = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + String.Join(",", arrayPie) + "}");
            
            // Values are copied into the bound properties one by one, and Guardar writes each back
            // to the same setting.
            ImprimirTicket=Properties.Settings.Default.TicketVenta;
            TamanioImpresora=Properties.Settings.Default.TamanioImp;
            ImprimirCopia = Properties.Settings.Default.ImprimirCopia;
            Comision = Properties.Settings.Default.Comision;
            UsaComision=Properties.Settings.Default.UsaComision;
            DescuentoApertura = Properties.Settings.Default.DescuentoApertura;
            MontoDescuentoApertura= Properties.Settings.Default.MontoDescuentoApertura;
            UsarBascula = Properties.Settings.Default.UsarBascula;
            AperturaCajon = Properties.Settings.Default.AperturaCajon;
            BauRate = Properties.Settings.Default.BauRate;
            COM = Properties.Settings.Default.Com;
            NumeroMesas = Properties.Settings.Default.NumeroMesas;
            // Must follow the deserializing above, because the switch setters write -1 into
            // Encabezado and Pie.
            validarEncabezado();
            validarPie();
            CargarProductos();
        }

        private async void CargarProductos()
        {
            Task<List<ConsProductosFiltro>> consultarSQLTask = new Task<List<ConsProductosFiltro>>(
               () =>
               {
                   return productosApplication.MostrarProductosRecetas();
               }
            );
            consultarSQLTask.Start();
            List<ConsProductosFiltro> task = await consultarSQLTask;
            TodosProductos = task;
        }
        

        public List<Grupo> Grupos
        {
            get { return grupos; }
            set { grupos = value; OnPropertyChanged(nameof(Grupos)); }
        }

        List<ConsProductosFiltro> productos;

        public List<ConsProductosFiltro> Productos
        {
            get { return productos; }
            set { productos = value; OnPropertyChanged(nameof(Productos)); }
        }
        private bool usarBascula;

        public bool UsarBascula
        {
            get
            {
                return usarBascula;
            }
            set
            {
                usarBascula = value;
                OnPropertyChanged(nameof(UsarBascula));
            }
        }

        private bool aperturaCajon;

        public bool AperturaCajon
        {
            get
            {
                return aperturaCajon;
            }
            set
            {
                aperturaCajon = value;
                OnPropertyChanged(nameof(AperturaCajon));
            }
        }

        private int bauRate;

        public int BauRate
        {
            get
            {
                return bauRate;
            }
            set
            {
                bauRate = value;
                OnPropertyChanged(nameof(BauRate));
            }
        }

        private string _com;

        public string COM
        {
            get
            {
                return _com;
            }
            set
            {
                _com = value;
                OnPropertyChanged(nameof(COM));
            }
        }


        private Grupo grupoSeleccionado;

        public Grupo GrupoSeleccionado
        {
            get { return grupoSeleccionado; }
            set { 
                grupoSeleccionado = value; 
                OnPropertyChanged(nameof(GrupoSeleccionado)); 
                // Changing the selected group reloads that group's products at once; with no group
                // selected the list is empty.
                ConsProductosDeGrupo();
            }
        }

        private int numeroMesas;

        public int NumeroMesas
        {
            get { return numeroMesas; }
            set { numeroMesas = value; OnPropertyChanged(nameof(NumeroMesas)); }
        }



        /// <summary>
        /// Fixed printer widths offered to the user. Guardar parses the chosen one with int.Parse,
        /// so TamanioImpresora must be one of these numeric strings.
        /// </summary>
        List<string> tamaniosImpresora=new List<string> { "80", "58" };

        public List<string> TamaniosImpresora
        {
            get { return tamaniosImpresora; }
        }

        private EncabezadoViewModel encabezado;
        private EncabezadoViewModel pie;

        public EncabezadoViewModel Encabezado
        {
            get { return encabezado; }
            set { encabezado = value; OnPropertyChanged(nameof(Encabezado)); }
        }

        public EncabezadoViewModel Pie
        {
            get { return pie; }
            set { pie = value; OnPropertyChanged(nameof(Pie)); }
        }

        /// <summary>
        /// Positions offered for each header and footer item; -1 marks an item that is switched
        /// off, and any value below 1 is read as off when loading.
        /// </summary>
        List<int> posicionesTicket = new() { 1, 2, 3, 4, 5};

        public List<int> PosicionesTicket
        {
            get { return posicionesTicket; }
           
        }
        bool encabezadoLogo = true;

        /// <summary>
        /// All header and footer switches start true and are turned off only by validarEncabezado,
        /// validarPie or the user. Switching one off writes -1 into the matching position of
        /// Encabezado, so Encabezado must already be loaded. Switching it back on leaves the
        /// position unchanged.
        /// </summary>
        public bool EncabezadoLogo
        {
            get { return encabezadoLogo; }
            set { encabezadoLogo = value; 
                if (!value) {
                    Encabezado.Logo = -1;
                }
                OnPropertyChanged(nameof(EncabezadoLogo)); }
        }
        bool encabezadoNegocio = true;

        public bool EncabezadoNegocio
        {
            get { return encabezadoNegocio; }
            set { encabezadoNegocio = value; 
                  if (!value)
                {
                    Encabezado.Negocio = -1;
                }
                OnPropertyChanged(nameof(EncabezadoNegocio)); }
        }
        bool encabezadoVendedor = true;

        public bool EncabezadoVendedor
        {
            get { return encabezadoVendedor; }
            set { encabezadoVendedor = value; 
                    if (!value)
                {
                    Encabezado.Vendedor = -1;
                }
                OnPropertyChanged(nameof(EncabezadoVendedor)); }
        }
        bool encabezadoTicket = true;

        public bool EncabezadoTicket
        {
            get { return encabezadoTicket; }
            set { encabezadoTicket = value; 
                
                if (!value)
                {
                    Encabezado.NumTicket = -1;
                }
                OnPropertyChanged(nameof(EncabezadoTicket)); }
        }
        bool encabezadoVenta=true;

        public bool EncabezadoVenta
        {
            get { return encabezadoVenta; }
            set { encabezadoVenta = value; 
                if (!value)
                {
                    Encabezado.NumVenta = -1;
                }
                OnPropertyChanged(nameof(EncabezadoVenta)); 
            }
        }

        /// <summary>
        /// Footer switches work like the header ones above but write -1 into Pie.
        /// </summary>
        bool pieLogo = true;

        public bool PieLogo
        {
            get { return pieLogo; }
            set { pieLogo = value;
                if (!value) {
                    Pie.Logo = -1;
                }
                OnPropertyChanged(nameof(PieLogo)); }
        }
        bool pieNegocio = true;

        public bool PieNegocio
        {
            get { return pieNegocio; }
            set { pieNegocio = value; 
                if (!value) {
                    Pie.Negocio = -1;
                }
                OnPropertyChanged(nameof(PieNegocio)); }
        }
        bool pieVendedor = true;

        public bool PieVendedor
        {
            get { return pieVendedor; }
            set { pieVendedor = value; 
                  if (!value) {
                    Pie.Vendedor = -1;
                }
                OnPropertyChanged(nameof(PieVendedor)); }
        }
        bool pieTicket = true;

        public bool PieTicket
        {
            get { return pieTicket; }
            set { pieTicket = value; 
                    if (!value) {
                    Pie.NumTicket = -1;
                }
                OnPropertyChanged(nameof(PieTicket)); }
        }
        bool pieVenta = true;

        public bool PieVenta
        {
            get { return pieVenta; }
            set { pieVenta = value; 
                   if (!value) {
                    Pie.NumVenta = -1;
                }
                OnPropertyChanged(nameof(PieVenta));
            }
        }
        private bool imprimirTicket;

        public bool ImprimirTicket
        {
            get { return imprimirTicket; }
            set { imprimirTicket = value; OnPropertyChanged(nameof(ImprimirTicket)); }
        }
        private bool imprimirCopia;

        public bool ImprimirCopia
        {
            get { return imprimirCopia; }
            set { imprimirCopia = value; OnPropertyChanged(nameof(ImprimirCopia)); }
        }
        private string tamanioImpresora;

        public string TamanioImpresora
        {
            get { return tamanioImpresora; }
            set { tamanioImpresora = value; OnPropertyChanged(nameof(TamanioImpresora)); }
        }
        private string nombreGrupo;

        public string NombreGrupo
        {
            get { return nombreGrupo; }
            set { nombreGrupo = value; OnPropertyChanged(nameof(NombreGrupo)); }
        }
        /// <summary>
        /// Sets the mode of nuevoGrupo: 0 creates a group named NombreGrupo, and any other value
        /// renames the loaded group with that id.
        /// </summary>
        private int idGrupoEditar;

        public int IdGrupoEditar
        {
            get { return idGrupoEditar; }
            set { idGrupoEditar = value; OnPropertyChanged(nameof(IdGrupoEditar)); }
        }
        List<ConsProductosFiltro> todosProductos;

        public List<ConsProductosFiltro> TodosProductos
        {
            get { return todosProductos; }
            set { todosProductos = value; OnPropertyChanged(nameof(TodosProductos)); }
        }
        /// <summary>
        /// Product id typed for agregarProductoAgrupo; it is cleared after an add.
        /// </summary>
        private string idProducto;

        public string IdProducto
        {
            get { return idProducto; }
            set { idProducto = value; OnPropertyChanged(nameof(IdProducto)); }
        }
        /// <summary>
        /// Percentage saved to the commission setting, which the checkout screen applies to the
        /// card amount.
        /// </summary>
        double _comision;

        public double Comision
        {
            get { return _comision; }
            set { _comision = value; OnPropertyChanged(nameof(Comision)); }
        }
        bool _usaComision;

        public bool UsaComision
        {
            get { return _usaComision; }
            set { _usaComision = value; OnPropertyChanged(nameof(UsaComision)); }
        }
        double _montoDescuentoApertura;

        public double MontoDescuentoApertura
        {
            get { return _montoDescuentoApertura; }
            set { _montoDescuentoApertura = value; OnPropertyChanged(nameof(MontoDescuentoApertura)); }
        }
        bool _descuentoApertura;

        public bool DescuentoApertura
        {
            get { return _descuentoApertura; }
            set { _descuentoApertura = value; OnPropertyChanged(nameof(DescuentoApertura)); }
        }

        /// <summary>
        /// Loads groups the same way CargarProductos loads products: the query runs as a started
        /// task, and Grupos is set when it completes, after the caller has moved on.
        /// </summary>
        public async void ConsGrupos()
        {

            Task<List<Grupo>> consultarSQLTask = new Task<List<Grupo>>(
                () =>
                {
                    return gruposApplication.consGrupos();
                }
            );
            consultarSQLTask.Start();
            List<Grupo> task = await consultarSQLTask;
            Grupos = task;

        }
        /// <summary>
        /// Runs synchronously and returns an empty list without querying when no group is selected.
        /// </summary>
        public void ConsProductosDeGrupo()
        {
            Productos = GrupoSeleccionado == null ? new List<ConsProductosFiltro>() : gruposApplication.consProductosDeGrupo(GrupoSeleccionado.IdGrupo);
        }


        /// <summary>
        /// Saves in two stages. First it serializes the header and footer and splits them back into
        /// member entries, which replace the settings collections; every edited value is then
        /// copied into the settings and saved. Next it re-reads the header and footer from the
        /// saved entries and writes everything into the stored configuration record, creating one
        /// if none exists.
        /// </summary>
        public void Guardar()
        {
            // Splitting the JSON text on commas and removing braces turns {"Logo":1,"Negocio":2}
            // into the entries "Logo":1 and "Negocio":2, the form consultarTodo joins back. This
            // holds while the object stays flat and no value contains a comma or a brace.
            var arrayEncabezado = JsonConvert.SerializeObject(Encabezado).Split(',');

            for (int i = 0; i < arrayEncabezado.Count(); i++)
            {
                arrayEncabezado[i] = arrayEncabezado[i].Replace("{", String.Empty);
                arrayEncabezado[i] = arrayEncabezado[i].Replace("}", String.Empty);
            }

            var arrayPie = JsonConvert.SerializeObject(Pie).Split(',');

            for (int i = 0; i < arrayPie.Count(); i++)
            {
                arrayPie[i] = arrayPie[i].Replace("{", String.Empty);
                arrayPie[i] = arrayPie[i].Replace("}", String.Empty);
            }

            //guardando en las propiedades locales
            Properties.Settings.Default.Encabezado.Clear();
            Properties.Settings.Default.Encabezado.AddRange(arrayEncabezado);

            Properties.Settings.Default.PiedePagina.Clear();
            Properties.Settings.Default.PiedePagina.AddRange(arrayPie);

            Properties.Settings.Default.NumeroMesas = NumeroMesas;
            Properties.Settings.Default.TamanioImp = TamanioImpresora;
            Properties.Settings.Default.TicketVenta = ImprimirTicket;
            Properties.Settings.Default.ImprimirCopia = ImprimirCopia;
            Properties.Settings.Default.Comision = Comision;
            Properties.Settings.Default.UsaComision = UsaComision;
            Properties.Settings.Default.DescuentoApertura = DescuentoApertura;
            Properties.Settings.Default.MontoDescuentoApertura = MontoDescuentoApertura;
            Properties.Settings.Default.UsarBascula = UsarBascula;
            Properties.Settings.Default.AperturaCajon = AperturaCajon;
            Properties.Settings.Default.BauRate = BauRate;
            Properties.Settings.Default.Com = COM;

            Properties.Settings.Default.Save();

            //guardando en la base de datos
            var cfgApp = new SistemaVentasWPF.cNegocio.SistemaVentas.ConfiguracionApplication();
            var configuracion = cfgApp.ObtenerConfiguracion();

            // Re-reading what was just saved keeps Encabezado and Pie identical to what the next
            // consultarTodo will load.
            var arrayEnc = Properties.Settings.Default.Encabezado.Cast<string>().ToArray();
            var arrayPi = Properties.Settings.Default.PiedePagina.Cast<string>().ToArray();

            Encabezado = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + String.Join(",", arrayEnc) + "}");
            Pie = JsonConvert.DeserializeObject<EncabezadoViewModel>("{" + String.Join(",", arrayPi) + "}");

            if (configuracion == null)
            {
                configuracion = new ConfiguracionGeneral();
            }
            // The record is filled from the settings rather than from the view model, so it holds
            // exactly what was saved above. ComisionRecarga, ComisionServicios and IpServidor are
            // not edited on this screen and are copied as stored.
            configuracion.Comision = Properties.Settings.Default.Comision;
            configuracion.ComisionRecarga = Properties.Settings.Default.ComisionRecarga;
            configuracion.ComisionServicios = Properties.Settings.Default.ComisionServicios;
            configuracion.UsaComision = Properties.Settings.Default.UsaComision;
            
            // Throws when TamanioImp is not a whole number, by which point the settings are
            // already saved.
            configuracion.TamanioImpresora = int.Parse(Properties.Settings.Default.TamanioImp);
            configuracion.ImprimirCopia = Properties.Settings.Default.ImprimirCopia;
            configuracion.DescuentoApertura = Properties.Settings.Default.DescuentoApertura;
            configuracion.MontoDescuentoApertura = Properties.Settings.Default.MontoDescuentoApertura;
            configuracion.NumeroMesas = Properties.Settings.Default.NumeroMesas;

            // The record keeps the header and footer as whole JSON objects, not as the split
            // entries used in the settings.
            configuracion.PieDePagina = JsonConvert.SerializeObject(Pie);
            configuracion.Encabezado = JsonConvert.SerializeObject(Encabezado);
            configuracion.IpServidor = Properties.Settings.Default.ipservidor;
            configuracion.ImprimirTicket = Properties.Settings.Default.TicketVenta;
            configuracion.AperturaCajon = Properties.Settings.Default.AperturaCajon;
            configuracion.UsarBascula = Properties.Settings.Default.UsarBascula;
            configuracion.BauRate= Properties.Settings.Default.BauRate;
            configuracion.COM = Properties.Settings.Default.Com;
            cfgApp.GuardarConfiguracion(configuracion);
        }

        /// <summary>
        /// A footer position below 1, including 0, switches that item off, and the switch setter
        /// then rewrites the position as -1.
        /// </summary>
        private void validarPie()
        {
            if (Pie.Vendedor < 1)
            {
                PieVendedor = false;
            }
            if (Pie.Logo < 1)
            {
                PieLogo = false;
            }
            if (Pie.Negocio < 1)
            {
                PieNegocio = false;
            }
            if (Pie.NumTicket < 1)
            {
                PieTicket= false;
            }
            if (Pie.NumVenta < 1)
            {
                PieVenta = false;
            }
        }

        /// <summary>
        /// Applies the same rule as validarPie to the header.
        /// </summary>
        private void validarEncabezado()
        {
            if (Encabezado.Vendedor < 1)
            {
                EncabezadoVendedor = false;
            }
            if (Encabezado.Logo < 1)
            {
                EncabezadoLogo = false;
            }
            if (Encabezado.Negocio < 1)
            {
                EncabezadoNegocio = false;
            }
            if (Encabezado.NumTicket< 1)
            {
                EncabezadoTicket = false;
            }
            if (Encabezado.NumVenta < 1)
            {
                EncabezadoVenta = false;
            }
        }

        /// <summary>
        /// Prints a test ticket through the printing service, passing the literal arguments as they
        /// stand, then opens the PDF at the fixed path in a browser control inside a new window.
        /// </summary>
        public void VistaPreviaImpresion()
        {
            var imp = new cNegocio.Servicios.ImpresionServicio();

            imp.impticket("prueba de impresion", new List<TicketCancelacionesReembolso>(), 150, 50, 50, 50, 0, 1, 1, false, 0, true, false, false,0, false, 0, 0, 0, 0);

            WebBrowser browser = new WebBrowser();
            browser.Navigate("C:\\SistemaVentas\\Prueba.pdf");
            // The browser shows the PDF in its own window and is released when that closes.
            Window vistaPrevia = new Window { Title = "Vista previa", Content = browser, Width = 450, Height = 700 };
            vistaPrevia.Closed += (s, e) => browser.Dispose();
            vistaPrevia.Show();
        }

        /// <summary>
        /// Saves the group name typed in NombreGrupo. With an edit id, that group must be among the
        /// loaded Grupos, because its name is changed on that object before it is sent. Neither
        /// branch reloads Grupos.
        /// </summary>
        public void nuevoGrupo()
        {
            if (IdGrupoEditar !=0)
            {
                var grupo = Grupos.Where(d => d.IdGrupo == IdGrupoEditar).FirstOrDefault();
                grupo.Grupo1 = NombreGrupo;

                gruposApplication.actualizarGrupo(grupo);
            }
            else
            {

                gruposApplication.nuevoGrupo(NombreGrupo);
            }
        }

        /// <summary>
        /// Adds IdProducto to the selected group, clears the id and reloads the group's products;
        /// with no group selected it throws instead, for the caller to report.
        /// </summary>
        public void agregarProductoAgrupo()
        {
            if (grupoSeleccionado != null)
            {

            gruposApplication.agregarProducto(grupoSeleccionado.IdGrupo, IdProducto);
            IdProducto = "";
            ConsProductosDeGrupo();
            }
            else
            {
                throw new Exception("Selecciona un grupo");
            }
        }

        /// <summary>
        /// Deletes the group and then reloads Grupos asynchronously.
        /// </summary>
        public void eliminarGrupo(int idGrupo)
        {
            gruposApplication.eliminarGrupo(idGrupo);

            ConsGrupos();
        }
        /// <summary>
        /// Needs a selected group, because the group id comes from grupoSeleccionado; the product
        /// list is reloaded after the delete.
        /// </summary>
        public void eliminarProducto(string idProducto)
        {
            gruposApplication.eliminarProducto(grupoSeleccionado.IdGrupo, idProducto);
            ConsProductosDeGrupo();
        }
    }
}
