/*
 * Plain data classes for the SistemaLealtadApi service: login and user-registration credentials, a
 * token holder, and a Transaccion record. In Transaccion, consumption and balances are strings,
 * while the id, business id and creation time are typed.
 */
using System;

namespace SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi
{
    public class Login
    {
        public string correo { get; set; }
        public string pass { get; set; }
    }

    public class RegistrarUsuario
    {
        public string correo { get; set; }
        public string pass { get; set; }
        public string perfil { get; set; }
    }

    public class Token
    {
        public string token { get; set; }
    }

    public class Transaccion
    {
        public int id { get; set; }
        public string TotalConsumo { get; set; }
        public string SaldoAnterior { get; set; }
        public string SaldoNuevo { get; set; }
        public string PuntosAcumulados { get; set; }
        public DateTime createdAt { get; set; }
        public int IdNegocio { get; set; }


    }
}
