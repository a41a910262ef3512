/*
 * Plain implementations of the host's invoice, invoice line, payment and code-mapping interfaces,
 * which Program and the tests fill in to build the sales they report. They only hold values:
 * Factura owns the lists of lines and payments, and each mapping pairs a host code with an
 * external code for one kind of entity.
 */
using System;
using System.Collections.Generic;
using MileLio.Commons.Interfaces;
using MileLio.Commons.Utils.GeneradorDocs;

namespace Example
{
    public class Factura : IFactura
    {
        public Factura()
        {
            // Both lists start empty so callers can Add to them at once, as CrearVenta does; the
            // invoice rate defaults to 1, and the payment grouping test sets it to 40.
            LineasReales = new List<IFacturaLinea>();
            IFacturaMediosPagoSinVales = new List<IFacturaMedioPago>();
            ValorCotizacion = 1;
        }

        public List<IFacturaLinea> LineasReales { get; set; }
        public List<IFacturaMedioPago> IFacturaMediosPagoSinVales { get; set; }
        public double DescuentoTotalPorcentajeSinConsiderarVales { get; set; }
        public decimal ValorCotizacion { get; set; }
        public bool TipoDocumentoEsDevolucion { get; set; }
        public CondicionIVA TipoDocumentoCondicionIVA { get; set; }
        public string SerieInterna { get; set; }
        public long NumeroInterno { get; set; }
        public DateTime FechaDocumento { get; set; }
        public string NumRegImpositivo { get; set; }
        public string ClienteNroDocumento { get; set; }
        public int POSNumero { get; set; }
    }

    public class FacturaLinea : IFacturaLinea
    {
        public decimal Impuesto { get; set; }
        public decimal TotalLinea { get; set; }
        public decimal TotalImpuesto { get; set; }
        public bool IsVale { get; set; }
        public double Cantidad { get; set; }
    }

    public class FacturaMedioPago : IFacturaMedioPago
    {
        public FacturaMedioPago()
        {
            // A payment is ARS at rate 1 unless set, so only a foreign-currency payment, such as
            // the 5 USD at 40 in CrearVenta, needs both values given.
            MonedaCodigo = "ARS";
            ValorCotizacion = 1;
        }

        public TipoMPago TipoMPago { get; set; }
        public string TipoMedioPagoCodigo { get; set; }
        public string MonedaCodigo { get; set; }
        public decimal Monto { get; set; }
        public decimal ValorCotizacion { get; set; }
        public string TarjetaCreditoCodigo { get; set; }
        public int TarjetaCreditoCuotas { get; set; }
        public bool TarjetaCreditoEsDebito { get; set; }
    }

    public class MapeoCodigosSistema : IMapeoCodigosSistema
    {
        /// <summary>
        /// Entidad tells which kind of code the pair maps; CrearMapeos uses MedioPago for "EFE" and
        /// "TarjetaCredito", and TarjetaCredito for "VIS".
        /// </summary>
        public MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad entidad, string codigoMileLio, string codigoExterno)
        {
            Entidad = entidad;
            CodigoMileLio = codigoMileLio;
            CodigoExterno = codigoExterno;
        }

        public MapeCodigosSistemaTipoEntidad Entidad { get; set; }
        public string CodigoMileLio { get; set; }
        public string CodigoExterno { get; set; }
    }
}
