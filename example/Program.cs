using System;
using System.Collections.Generic;
using MileLio.Commons.Exceptions;
using MileLio.Commons.Interfaces;
using MileLio.Commons.Utils.GeneradorDocs;
using MileLio.InterfacesShopping;

namespace Example
{
    /// <summary>
    /// Does the host's part: after an invoice it calls the extension through IShopping with the
    /// parameter string configured for it (the first argument, "DirectorioRecoleta=...").
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            string parametros = args.Length > 0 ? args[0] : "";
            IShopping interfaz = new InterfazRecoleta();
            Factura venta = CrearVenta();
            List<IMapeoCodigosSistema> mapeos = CrearMapeos();

            try
            {
                interfaz.ReportarVenta(venta, false, parametros, mapeos, null);
                interfaz.ReportarVenta(venta, true, parametros, mapeos, null);
                interfaz.ReportarAnulacionFormulario("A", 46, CondicionIVA.Responsable, false, venta.FechaDocumento, parametros, mapeos, null);
            }
            catch (BusinessException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// A sale with two lines at 21% and 10.5%, paid with 5 USD in cash and the rest by card
        /// in 3 installments.
        /// </summary>
        public static Factura CrearVenta()
        {
            Factura factura = new Factura()
            {
                TipoDocumentoCondicionIVA = CondicionIVA.Responsable,
                SerieInterna = "A",
                NumeroInterno = 45,
                FechaDocumento = new DateTime(2026, 12, 13, 10, 30, 0),
                NumRegImpositivo = "20-12345678-9",
                POSNumero = 3
            };
            factura.LineasReales.Add(new FacturaLinea() { Impuesto = 21.00m, TotalLinea = 121.00m, TotalImpuesto = 21.00m, Cantidad = 2 });
            factura.LineasReales.Add(new FacturaLinea() { Impuesto = 10.50m, TotalLinea = 110.50m, TotalImpuesto = 10.50m, Cantidad = 1 });
            factura.IFacturaMediosPagoSinVales.Add(new FacturaMedioPago() { TipoMPago = TipoMPago.Efectivo, TipoMedioPagoCodigo = "EFE", MonedaCodigo = "USD", Monto = 5.00m, ValorCotizacion = 40.00m });
            factura.IFacturaMediosPagoSinVales.Add(new FacturaMedioPago() { TipoMPago = TipoMPago.TarjetaCredito, TipoMedioPagoCodigo = "TC", Monto = 31.50m, TarjetaCreditoCodigo = "VIS", TarjetaCreditoCuotas = 3 });
            return factura;
        }

        /// <summary>
        /// Cash is mapped by its code; cards by their type, and VISA to the mall's card code.
        /// </summary>
        public static List<IMapeoCodigosSistema> CrearMapeos()
        {
            return new List<IMapeoCodigosSistema>()
            {
                new MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad.MedioPago, "EFE", "1"),
                new MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad.MedioPago, "TarjetaCredito", "2"),
                new MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad.TarjetaCredito, "VIS", "VI")
            };
        }
    }
}
