namespace SistemaVentasWPF.cNegocio.SistemaVentas.helpers
{
    /// <summary>
    /// Cash movement codes, as MovimientosCaja.Tipo labels them.
    /// </summary>
    public static class TiposMovimientosCaja
    {
        public const int Apertura = 1;
        public const int Ingreso = 2;
        public const int Retiro = 3;
        public const int Cierre = 4;
    }
}
