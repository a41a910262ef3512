// Stand-in for the host's shared library: the invoice as the host hands it to an extension,
// with only the members that src/ reads.
using System;
using System.Collections.Generic;

namespace MileLio.Commons.Utils.GeneradorDocs
{
    public enum CondicionIVA
    {
        Responsable,
        ConsumidorFinal
    }

    public enum TipoMPago
    {
        Efectivo,
        TarjetaCredito
    }

    public enum ModoTipoDocumento
    {
    }

    public interface IFactura
    {
        List<IFacturaLinea> LineasReales { get; }
        List<IFacturaMedioPago> IFacturaMediosPagoSinVales { get; }
        double DescuentoTotalPorcentajeSinConsiderarVales { get; }
        decimal ValorCotizacion { get; }
        bool TipoDocumentoEsDevolucion { get; }
        CondicionIVA TipoDocumentoCondicionIVA { get; }
        string SerieInterna { get; }
        long NumeroInterno { get; }
        DateTime FechaDocumento { get; }
        string NumRegImpositivo { get; }
        string ClienteNroDocumento { get; }
        int POSNumero { get; }
    }

    public interface IFacturaLinea
    {
        decimal Impuesto { get; }
        decimal TotalLinea { get; }
        decimal TotalImpuesto { get; }
        bool IsVale { get; }
        double Cantidad { get; }
    }

    public interface IFacturaMedioPago
    {
        TipoMPago TipoMPago { get; }
        string TipoMedioPagoCodigo { get; }
        string MonedaCodigo { get; }
        decimal Monto { get; }
        decimal ValorCotizacion { get; }
        string TarjetaCreditoCodigo { get; }
        int TarjetaCreditoCuotas { get; }
        bool TarjetaCreditoEsDebito { get; }
    }

    public interface IFacturaTerminoPago
    {
    }
}
