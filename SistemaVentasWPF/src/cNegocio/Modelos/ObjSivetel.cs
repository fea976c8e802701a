/*
 * Defines the Sivetel response shapes: a status flag, a numeric error and a message, wrapping
 * either one Data payload (ObjSivetel) or a list of them (Productos_ServiciosSivetel). Data
 * gathers the balance, catalogue and transaction fields in one class, so the same type serves
 * every kind of response. transaccion holds only the transaction fields.
 */
using SistemaVentasWPF.Domain.Licencias.EF;
using System.Collections.Generic;

namespace SistemaVentasWPF.cNegocio.Modelos
{
    public class Productos_ServiciosSivetel
    {
        public bool status { get; set; }
        public int error { get; set; }
        public string message { get; set; }
        /// <summary>
        /// A list is used here, while ObjSivetel carries a single Data.
        /// </summary>
        public List<Data> data { get; set; }






    }

    public class ObjSivetel
    {
        public bool status { get; set; }
        public int error { get; set; }
        public string message { get; set; }
        public Data data { get; set; }


    }

    public class Data
    {
        public string tiempoaire { get; set; }
        public string pagoservicios { get; set; }
        public string sms { get; set; }
        public string nombre { get; set; }
        public string codigo { get; set; }
        public string descripcion { get; set; }
        /// <summary>
        /// Amounts, charges and balances are all strings, so callers must parse them before doing
        /// arithmetic.
        /// </summary>
        public string monto { get; set; }
       
        public string requestid { get; set; }
        public string fecha { get; set; }
        public string referencia { get; set; }
        public string folio { get; set; }
        public string cargo { get; set; }
        public string abono { get; set; }
        public string producto { get; set; }

        public string saldofinal { get; set; }



       



    }


    /// <summary>
    /// Same transaction fields as Data, without the balance and catalogue ones.
    /// </summary>
    public class transaccion
    {
        public string requestid { get; set; }
        public string fecha { get; set; }
        public string referencia { get; set; }
        public string folio { get; set; }
        public string monto { get; set; }
        public string cargo { get; set; }
        public string abono { get; set; }
        public string producto { get; set; }
        public string saldofinal { get; set; }
    }
}
