namespace SistemaVentasWPF.cNegocio.Modelos.SistemaLealtadApi
{
    /// <summary>
    /// A loyalty customer as the loyalty API sends and takes it; Saldo is the points balance, and
    /// Pin travels as its SHA-256 hex text.
    /// </summary>
    public class Cliente
    {
        public int id { get; set; }
        public string Nombres { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string Correo { get; set; }
        public string Celular { get; set; }
        public string Pin { get; set; }
        public double PorcentajeRetorno { get; set; }
        public double Saldo { get; set; }
    }

    /// <summary>
    /// A business as the loyalty API knows it.
    /// </summary>
    public class Negocio
    {
        public int id { get; set; }
        public string nombre { get; set; }
    }

    /// <summary>
    /// A user account of the loyalty API.
    /// </summary>
    public class Usuario
    {
        public int id { get; set; }
        public string correo { get; set; }
        public string perfil { get; set; }
    }
}
