/*
 * Runs the extension through IShopping as the host does and checks the lines it leaves in its log.
 * Each test instance makes a fresh temp folder, writes a Config.txt there with ARCHIVO_LOG inside
 * that folder and RUTA_TRANSFER at the stub transfer program, and passes the folder as the
 * DirectorioRecoleta parameter; Dispose deletes the folder. Tests build sales with
 * Program.CrearVenta and CrearMapeos, then compare the log lines with the expected records or
 * check the text of the BusinessException thrown. Configurar can first rewrite one key to provoke
 * a configuration error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using MileLio.Commons.Exceptions;
using MileLio.Commons.Interfaces;
using MileLio.Commons.Utils.GeneradorDocs;
using MileLio.InterfacesShopping;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Calls the extension through IShopping as the host does, with its own Config.txt in a new
    /// folder, and reads the records from the log.
    /// </summary>
    public class InterfazRecoletaTests : IDisposable
    {
        /// <summary>
        /// Resolved four folders up from the test binaries, so it depends on those binaries sitting
        /// that deep below the folder that holds stubs.
        /// </summary>
        static readonly string Transfer = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/transfer"));
        /// <summary>
        /// Ends in a slash because Parametros, Log and Configurar append file names by plain
        /// concatenation; the GUID keeps runs apart.
        /// </summary>
        readonly string directorio = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
        readonly IShopping interfaz = new InterfazRecoleta();

        public InterfazRecoletaTests()
        {
            Directory.CreateDirectory(directorio);
            // xUnit builds a new instance for every test, so each test starts with its own folder,
            // no log and the full default config, and only calls Configurar again to break one
            // key.
            Configurar(null, null);
        }

        public void Dispose()
        {
            // The recursive delete also removes Config.txt and Recoleta.log.
            Directory.Delete(directorio, true);
        }

        string Parametros
        {
            get { return "DirectorioRecoleta=" + directorio; }
        }

        string Log
        {
            get { return directorio + "Recoleta.log"; }
        }

        /// <summary>
        /// Writes Config.txt with every key set, but for clave, which gets valor.
        /// </summary>
        void Configurar(string clave, string valor)
        {
            var lineas = new List<string>() { "# Recoleta", "", "NRO_CONTRATO=123456", "RUBRO=15", "ARCHIVO_LOG=" + Log, "RUTA_TRANSFER=" + Transfer };
            // Matching the key plus "=" replaces only that key's line: Configurar("RUBRO", "0")
            // turns RUBRO=15 into RUBRO=0 and keeps the rest, and a null clave writes the defaults
            // unchanged.
            File.WriteAllLines(directorio + "Config.txt", lineas.Select(x => clave != null && x.StartsWith(clave + "=") ? clave + "=" + valor : x));
        }

        string[] Registros()
        {
            return File.ReadAllLines(Log);
        }

        [Fact]
        public void VentaEnviaCabeceraUnDetallePorAlicuotaYUnPagoPorGrupo()
        {
            // Traced from CrearVenta: a header C with contract 123456, document code 1, A 45,
            // 20261213 1030, DNI 00000000 since there is no client document, the tax number
            // without dashes, N and POS 3; one D per line with net 121.00 − 21.00 = 100.00 and its
            // quantity; the USD cash as 5.00 × 40 = 200.00 under code 4, and the card under code 2
            // with VI and 3 installments.
            interfaz.ReportarVenta(Program.CrearVenta(), false, Parametros, Program.CrearMapeos(), null);

            Assert.Equal(new[]
            {
                "record:C|123456|1|A|45|20261213|1030|DNI|00000000|CUIT|20123456789|N|3|20261213",
                "record:D|123456|1|A|45|21.00|100.00|21.00|0.00|15|2",
                "record:D|123456|1|A|45|10.50|100.00|10.50|0.00|15|1",
                "record:P|123456|1|A|45|4|||200.00",
                "record:P|123456|1|A|45|2|VI|3|31.50"
            }, Registros());
        }

        [Fact]
        public void VentaRevertidaEnviaSoloLaCabeceraAnulada()
        {
            // With isRollbackFactura true only the header is expected, marked A where a sale has
            // N.
            interfaz.ReportarVenta(Program.CrearVenta(), true, Parametros, Program.CrearMapeos(), null);

            Assert.Equal(new[] { "record:C|123456|1|A|45|20261213|1030|DNI|00000000|CUIT|20123456789|A|3|20261213" }, Registros());
        }

        [Fact]
        public void FormularioAnuladoEnviaCabeceraAnuladaDelPos1()
        {
            // No lines or payments are passed, so only a header is expected, with POS 1, code 6
            // for ConsumidorFinal and a zero CUIT.
            interfaz.ReportarAnulacionFormulario("B", 7, CondicionIVA.ConsumidorFinal, false, new DateTime(2026, 1, 2, 8, 5, 0), Parametros, Program.CrearMapeos(), null);

            Assert.Equal(new[] { "record:C|123456|6|B|7|20260102|0805|DNI|00000000|CUIT|00000000000|A|1|20260102" }, Registros());
        }

        [Theory]
        [InlineData(false, CondicionIVA.Responsable, 1)]
        [InlineData(false, CondicionIVA.ConsumidorFinal, 6)]
        [InlineData(true, CondicionIVA.Responsable, 3)]
        [InlineData(true, CondicionIVA.ConsumidorFinal, 8)]
        public void CodigoDeComprobanteSegunDevolucionYCondicionIVA(bool esDevolucion, CondicionIVA condicion, int codigo)
        {
            // The rows fix the document code: a sale gives 1 or 6 and a return 3 or 8, for
            // Responsable and ConsumidorFinal.
            interfaz.ReportarAnulacionFormulario("A", 1, condicion, esDevolucion, DateTime.Now, Parametros, Program.CrearMapeos(), null);

            Assert.StartsWith("record:C|123456|" + codigo + "|A|1|", Registros().Single());
        }

        [Theory]
        [InlineData("20-12345678-9", "30.111.222", "|CUIT|20123456789|N|")]
        [InlineData(" ", "30.111.222", "|DNI|30111222|N|")]
        [InlineData(null, "", "|CUIT|00000000000|N|")]
        [InlineData("s/n", null, "|00000000|||N|")]
        public void IdentificacionDelCliente(string numRegImpositivo, string nroDocumento, string esperado)
        {
            // Each row sets the tax number and client document and checks the identification part
            // of the header; "20-12345678-9" gives CUIT 20123456789, while a blank tax number with
            // "30.111.222" gives DNI 30111222.
            Factura venta = Program.CrearVenta();
            venta.NumRegImpositivo = numRegImpositivo;
            venta.ClienteNroDocumento = nroDocumento;

            interfaz.ReportarVenta(venta, false, Parametros, Program.CrearMapeos(), null);

            Assert.Contains(esperado, Registros()[0]);
        }

        [Theory]
        [InlineData(null, "No se definió el parámetro DirectorioRecoleta")]
        [InlineData("DirectorioRecoleta=/;Otro=1", "No se definió el parámetro DirectorioRecoleta")]
        [InlineData("DirectorioRecoleta=", "no puede ser vacío")]
        [InlineData("DirectorioRecoleta=/no/existe/", "No existe el directorio de configuración")]
        [InlineData("DirectorioRecoleta=/", "No existe el archivo de configuración")]
        public void ErroresDelParametro(string parametros, string mensaje)
        {
            // The rows cover a null string, an empty value, a folder that does not exist and "/",
            // which exists but holds no Config.txt.
            var ex = Assert.Throws<BusinessException>(() => interfaz.ReportarVenta(Program.CrearVenta(), false, parametros, Program.CrearMapeos(), null));

            Assert.Contains(mensaje, ex.Message);
        }

        [Theory]
        [InlineData("NRO_CONTRATO", "", "No se configuró el parámetro 'NRO_CONTRATO'")]
        [InlineData("NRO_CONTRATO", "1234567890123", "'NRO_CONTRATO' en el archivo de configuración de RECOLETA no puede tener más de 12")]
        [InlineData("RUBRO", "", "No se configuró el parámetro 'RUBRO'")]
        [InlineData("RUBRO", "0", "no puede ser 0")]
        [InlineData("RUBRO", "12345", "'RUBRO' en el archivo de configuración de RECOLETA no puede tener más de 4")]
        [InlineData("RUTA_TRANSFER", "", "No se configuró el parámetro 'RUTA_TRANSFER'")]
        [InlineData("RUTA_TRANSFER", "/no/existe/transfer", "No se encontró el ejecutable /no/existe/transfer")]
        public void ErroresDeConfiguracion(string clave, string valor, string mensaje)
        {
            // The expected messages give the limits checked: NRO_CONTRATO up to 12 characters,
            // RUBRO up to 4 and not 0, and a RUTA_TRANSFER file that exists.
            Configurar(clave, valor);

            var ex = Assert.Throws<BusinessException>(() => interfaz.ReportarVenta(Program.CrearVenta(), false, Parametros, Program.CrearMapeos(), null));

            Assert.Contains(mensaje, ex.Message);
        }

        [Theory]
        [InlineData(null, "VI", "No se configuró el mapeo para el medio de pago 'Efectivo'")]
        [InlineData("10", "VI", "El mapeo de los medios de pago está mal configurado")]
        [InlineData("1", null, "No se configuró el mapeo para la tarjeta de crédito de código 'VIS'")]
        [InlineData("1", "VIS", "El mapeo de las tarjetas de crédito está mal configurado")]
        public void ErroresDeMapeo(string efectivo, string tarjeta, string mensaje)
        {
            // The card-type mapping is always there; each row leaves out or gives a wrong value to
            // the cash mapping or the VISA mapping.
            var mapeos = new List<IMapeoCodigosSistema>() { new MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad.MedioPago, "TarjetaCredito", "2") };
            if (efectivo != null)
                mapeos.Add(new MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad.MedioPago, "EFE", efectivo));
            if (tarjeta != null)
                mapeos.Add(new MapeoCodigosSistema(MapeCodigosSistemaTipoEntidad.TarjetaCredito, "VIS", tarjeta));

            var ex = Assert.Throws<BusinessException>(() => interfaz.ReportarVenta(Program.CrearVenta(), false, Parametros, mapeos, null));

            Assert.Contains(mensaje, ex.Message);
        }

        [Fact]
        public void PagosAgrupadosYConvertidosALaMonedaDeLaFactura()
        {
            Factura venta = Program.CrearVenta();
            venta.ValorCotizacion = 40;
            venta.IFacturaMediosPagoSinVales = new List<IFacturaMedioPago>()
            {
                new FacturaMedioPago() { TipoMPago = TipoMPago.Efectivo, TipoMedioPagoCodigo = "EFE", Monto = 200.00m },
                new FacturaMedioPago() { TipoMPago = TipoMPago.Efectivo, TipoMedioPagoCodigo = "EFE", Monto = 100.00m },
                new FacturaMedioPago() { TipoMPago = TipoMPago.Efectivo, TipoMedioPagoCodigo = "EFE", MonedaCodigo = "USD", Monto = 5.00m, ValorCotizacion = 40.00m }
            };

            // With the invoice at rate 40, the two ARS cash payments are expected as one record of
            // (200 + 100) / 40 = 7.50, and the USD one as 5 × 40 / 40 = 5.00; Skip(3) passes over
            // the header and the two detail lines.
            interfaz.ReportarVenta(venta, false, Parametros, Program.CrearMapeos(), null);

            Assert.Equal(new[] { "record:P|123456|1|A|45|1|||7.50", "record:P|123456|1|A|45|4|||5.00" }, Registros().Skip(3));
        }

        [Fact]
        public void DescuentoNoSeAplicaALosVales()
        {
            Factura venta = Program.CrearVenta();
            venta.DescuentoTotalPorcentajeSinConsiderarVales = 10;
            venta.LineasReales = new List<IFacturaLinea>()
            {
                new FacturaLinea() { Impuesto = 21.00m, TotalLinea = 121.00m, TotalImpuesto = 21.00m, Cantidad = 1 },
                new FacturaLinea() { Impuesto = 0.00m, TotalLinea = 50.00m, TotalImpuesto = 0.00m, Cantidad = 1, IsVale = true }
            };

            // The 10% discount takes the first line's net 100.00 to 90.00 and its tax 21.00 to
            // 18.90, while the voucher line keeps 50.00; Skip(1).Take(2) picks the two detail
            // lines.
            interfaz.ReportarVenta(venta, false, Parametros, Program.CrearMapeos(), null);

            Assert.Equal(new[] { "record:D|123456|1|A|45|21.00|90.00|18.90|0.00|15|1", "record:D|123456|1|A|45|0.00|50.00|0.00|0.00|15|1" }, Registros().Skip(1).Take(2));
        }

        [Fact]
        public void FalloAlLanzarElTransferSeRegistraYNoCortaLaVenta()
        {
            // Config.txt exists but is not a program, so launching the transfer fails; the log is
            // expected to hold a line starting with "*** " before the header, and ReportarVenta
            // does not throw.
            Configurar("RUTA_TRANSFER", directorio + "Config.txt");

            interfaz.ReportarVenta(Program.CrearVenta(), true, Parametros, Program.CrearMapeos(), null);

            string[] registros = Registros();
            Assert.Equal(2, registros.Length);
            Assert.StartsWith("*** ", registros[0]);
            Assert.StartsWith("record:C|", registros[1]);
        }
    }
}
