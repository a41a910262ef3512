/*
 * Turns a sale or a voided form into pipe-separated text records and hands each record to an
 * external transfer program named in a per-directory Config.txt. ReportarVenta reads the directory
 * parameter, loads the configuration and the code mappings, and sends one header record ("C").
 * Unless the call is a rollback, it then sends one detail record ("D") per tax rate and one
 * payment record ("P") per group of matching payments. Each record starts with the common prefix
 * from WriteCommonData. ReportarAnulacionFormulario reuses the same path through a minimal
 * EmptyFactura with the rollback flag set, so only the header goes out.
 */
using System;
using MileLio.Commons.Interfaces;
using System.Collections.Generic;
using System.IO;
using MileLio.Commons.Properties;
using MileLio.Commons.Utils;
using System.Data.SqlClient;
using System.Linq;
using MileLio.Commons.Exceptions;
using MileLio.Commons.Utils.GeneradorDocs;
using System.Text;
using System.Data.Common;
using System.Diagnostics;

namespace MileLio.InterfacesShopping
{
    public class InterfazRecoleta : IShopping, IExtension
    {
        /// <summary>
        /// Appears only in configuration error messages, so support can tell which interface
        /// revision raised them.
        /// </summary>
        const int version = 3;

        /// <summary>
        /// Separador 
        /// </summary>
        const char separacion = '|';
        /// <summary>
        /// Currency code that turns payment mapping "1" into "4" in WriteFormaPago.
        /// </summary>
        public const string MonedaCod_Dolar = "USD";
        /// <summary>
        /// Decimal places used when rounding every amount written to a record.
        /// </summary>
        const int CIFRAS_REDONDEO = 2;

        public string CodeName
        {
            get
            {
                return ParametrosValues.EXEC_PROG_AFTER_FACTURA_RECOLETA;
            }
        }

        /// <summary>
        /// False, so the result of this interface is not printed on the invoice; ReportarVenta
        /// returns null in any case.
        /// </summary>
        public bool ImprimirResultadoEnFactura
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the working directory from the parameters and loads Config.txt from it, then sends
        /// the records in a fixed order: header first, then tax details and payments only for
        /// non-rollback sales. Every record is launched and logged separately by SendData, so a
        /// failed launch does not stop the remaining records. Always returns null.
        /// </summary>
        public string ReportarVenta(IFactura factura, bool isRollbackFactura, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection)
        {
            parameters = parameters ?? "";
            String directorio = "";
            // Empty segments are dropped, so "DirectorioRecoleta=C:\x\;" still counts as one entry
            // and passes the single-parameter check below.
            string[] parametros = parameters.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            // Exactly one parameter is accepted; two segments such as
            // "DirectorioRecoleta=C:\x\;Otro=1" fail here, before any parsing.
            if (StringUtils.IsNullOrWhiteSpace(parameters) || parametros.Length != 1)
                throw new BusinessException("No se definió el parámetro DirectorioRecoleta requerido por la interfaz Recoleta.\n" +
                    "    Parámetro DirectorioRecoleta = ruta del directorio de trabajo (formato C:\\xxx\\).", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            foreach (var param in parametros)
            {
                // Replace strips every occurrence of the prefix. A segment without the prefix
                // leaves directorio empty, which the next check rejects.
                if (param.Contains("DirectorioRecoleta="))
                    directorio = param.Replace("DirectorioRecoleta=", "");
            }

            if (StringUtils.IsNullOrWhiteSpace(directorio))
                throw new BusinessException("El parámetro DirectorioRecoleta definido para la interfaz MARK/RECOLETA no puede ser vacío.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            if (!Directory.Exists(directorio))
                throw new BusinessException(StringUtils.FormatString("No existe el directorio de configuración de la interfaz MARK/RECOLETA ({0}).", directorio), Commons.Exceptions.ExceptionType.ConfigurationProblem);

            // The trailing backslash is needed because Config.txt is appended by plain string
            // concatenation.
            if (!directorio.EndsWith("\\"))
                directorio += "\\";

            Config config = LeerArchivoConfiguracion(directorio + "Config.txt", listaMapeos);

            //IENUMERABLE (HEADER Y TAIL)
            string data = WriteCommonData(factura, isRollbackFactura, parameters, sqlConnection, config, false, "C");

            //CABECERA
            data += WriteCabeceraComprobante(factura, isRollbackFactura, parameters, sqlConnection, config);
            // The header is sent before any detail or payment record, and it is the only record
            // sent on rollback.
            SendData(data, config);

            if (!isRollbackFactura)
            {
                //DETALLES
                var impuestosList = factura.LineasReales.GroupBy(x => x.Impuesto).Select(x => new { Impuesto = x.Key, Total = x.Sum(y => y.TotalLinea * (y.IsVale ? 1 : (decimal)(1 - factura.DescuentoTotalPorcentajeSinConsiderarVales / 100))), TotalImpuestos = x.Sum(y => y.TotalImpuesto * (y.IsVale ? 1 : (decimal)(1 - factura.DescuentoTotalPorcentajeSinConsiderarVales / 100))), CantArticulos = x.Sum(y => y.Cantidad) }).ToList();
                foreach (var impuestos in impuestosList)
                {
                    // Each detail record gets its own copy of the common prefix, because the
                    // receiving program treats every record independently.
                    string dataDetalle = WriteCommonData(factura, isRollbackFactura, parameters, sqlConnection, config, false, "D");
                    dataDetalle += WriteDetalleComprobante(impuestos.Impuesto, impuestos.Total, impuestos.TotalImpuestos, impuestos.CantArticulos, config);
                    SendData(dataDetalle, config);
                }

                //FORMAS DE PAGO
                var pagosList = factura.IFacturaMediosPagoSinVales.GroupBy(x => new { x.TarjetaCreditoCuotas, x.TipoMPago, x.TipoMedioPagoCodigo, x.TarjetaCreditoCodigo, x.TarjetaCreditoEsDebito, x.MonedaCodigo }).ToList();
                foreach (var pago in pagosList)
                {
                    data = WriteCommonData(factura, isRollbackFactura, parameters, sqlConnection, config, true, "P");

                    // Each amount is converted into the invoice currency by its own rate over the
                    // invoice rate. Example: 10 at rate 1000 on an invoice at rate 1 contributes
                    // 10000.
                    data += WriteFormaPago(factura, pago.Key.TipoMPago, pago.Key.TipoMedioPagoCodigo, pago.Key.MonedaCodigo, pago.Key.TarjetaCreditoCodigo, pago.Key.TarjetaCreditoCuotas, pago.Key.TarjetaCreditoEsDebito, pago.SumIfAny(x => x.Monto * x.ValorCotizacion / factura.ValorCotizacion), config);
                    SendData(data, config);
                }
            }

            return null;
        }

        /// <summary>
        /// Launches the transfer executable once per record and passes the whole record as a single
        /// quoted argument. It does not wait for the process or check its exit code.
        /// </summary>
        private void SendData(string data, Config config)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo()
                {
                    FileName = config.RutaTransferExecutable,
                    WorkingDirectory = new FileInfo(config.RutaTransferExecutable).DirectoryName,
                    Arguments = String.Format("\"{0}\"", data.Replace("\"", "\\\""))
                };

                // Process.Start may return null, which is why the null-conditional operator is
                // used; the handle is released right away without waiting for the process to
                // finish.
                System.Diagnostics.Process.Start(startInfo)?.Dispose();
            }
            catch (Exception ex)
            {
                // Launch failures are only written to the log, timestamped and prefixed with
                // "***". Without a log file they pass silently and the sale continues.
                if (!StringUtils.IsNullOrWhiteSpace(config.ArchivoLog))
                    File.AppendAllText(config.ArchivoLog, "*** " + DateTime.Now.ToString() + ex.Message + Environment.NewLine, Encoding.ASCII);
            }

            // The record text is logged whether or not the launch succeeded, in ASCII, so
            // characters outside ASCII appear altered in the log.
            if (!StringUtils.IsNullOrWhiteSpace(config.ArchivoLog))
                File.AppendAllText(config.ArchivoLog, data + Environment.NewLine, Encoding.ASCII);
        }

        /// <summary>
        /// Reports a voided form as a rollback header only. The invoice is built from the arguments
        /// with POS number fixed at 1, and the header shows estado "A".
        /// </summary>
        public string ReportarAnulacionFormulario(string serie, long numero, CondicionIVA condIVa, bool esDevolucion, DateTime fechaAnulacion, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection)
        {
            IFactura factura = new EmptyFactura() { FechaDocumento = fechaAnulacion, NumeroInterno = numero, SerieInterna = serie, TipoDocumentoCondicionIVA = condIVa, TipoDocumentoEsDevolucion = esDevolucion, POSNumero = 1 };

            ReportarVenta(factura, true, parameters, listaMapeos, sqlConnection);

            return null;
        }

        /// <summary>
        /// Closing the cash register sends nothing to this interface.
        /// </summary>
        public string ReportarCierreCaja(IArqueoCaja arqueo, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection)
        {
            return null;
        }


        /// <summary>
        /// Settings parsed from Config.txt together with the code mappings taken from the system
        /// mapping list. The values are validated in LeerArchivoConfiguracion before anything is
        /// sent.
        /// </summary>
        class Config
        {
            public Config()
            {
                // The dictionaries are created empty so that lookups work even when no mappings
                // are configured.
                MapeoTipoMedioPago = new Dictionary<string, string>();
                MapeoTarjetasCredito = new Dictionary<string, string>();
            }

            public string NroContrato { get; set; }
            public string Rubro { get; set; }
            public string ArchivoLog { get; set; }
            public string RutaTransferExecutable { get; set; }

            /// <summary>
            /// Keys are the system codes in upper case; values are the external codes written to
            /// payment records.
            /// </summary>
            public Dictionary<string, string> MapeoTipoMedioPago { get; set; }
            public Dictionary<string, string> MapeoTarjetasCredito { get; set; }
        }

        /// <summary>
        /// Builds the configuration from KEY=VALUE lines plus the mapping list, then rejects
        /// missing or oversized values with a configuration BusinessException. It is called again
        /// on every report, so changes to the file apply to the next sale without a restart.
        /// </summary>
        private Config LeerArchivoConfiguracion(string filename, List<IMapeoCodigosSistema> listaMapeos)
        {
            if (!File.Exists(filename))
                throw new BusinessException(StringUtils.FormatString("No existe el archivo de configuración '{0}'.", filename), Commons.Exceptions.ExceptionType.ConfigurationProblem);

            string[] lineas = File.ReadAllLines(filename);
            Config config = new Config();

            foreach (var linea in lineas)
            {
                // Blank lines and lines starting with "#" are comments.
                if (StringUtils.IsNullOrWhiteSpace(linea) || linea.StartsWith("#"))
                {
                    continue;
                }

                // Every other line needs an "=": without one, IndexOf returns -1 and Substring
                // throws. The split happens at the first "=", so a value may contain further "="
                // characters.
                var paramName = linea.Substring(0, linea.IndexOf("=")).Trim();
                var paramValue = linea.Substring(linea.IndexOf("=") + 1).Trim();

                // Key names match exactly, case included, after trimming. Unknown keys are
                // ignored, and a repeated key keeps its last value.
                switch (paramName)
                {

                    case "NRO_CONTRATO":
                        config.NroContrato = paramValue;
                        break;

                    case "RUBRO":
                        config.Rubro = paramValue;
                        break;

                    case "ARCHIVO_LOG":
                        config.ArchivoLog = paramValue;
                        break;

                    case "RUTA_TRANSFER":
                        config.RutaTransferExecutable = paramValue;
                        break;

                    default:
                        break;
                }
            }

            foreach (var mapeo in listaMapeos)
            {
                if (mapeo.Entidad == MapeCodigosSistemaTipoEntidad.MedioPago)
                    config.MapeoTipoMedioPago.Add(mapeo.CodigoMileLio.ToUpper(), mapeo.CodigoExterno);


                if (mapeo.Entidad == MapeCodigosSistemaTipoEntidad.TarjetaCredito)
                {
                    // Card mappings with an empty system code are skipped so they cannot create an
                    // empty key.
                    if (!StringUtils.IsNullOrEmpty(mapeo.CodigoMileLio))
                        config.MapeoTarjetasCredito.Add(mapeo.CodigoMileLio.ToUpper(), mapeo.CodigoExterno);
                }
            }

            if (StringUtils.IsNullOrWhiteSpace(config.NroContrato))
                throw new BusinessException("No se configuró el parámetro 'NRO_CONTRATO' en el archivo de configuración de RECOLETA.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            // The contract number is copied unchanged into every record, so its length is limited
            // here instead of when it is written.
            if (config.NroContrato.Length > 12)
                throw new BusinessException("El parámetro 'NRO_CONTRATO' en el archivo de configuración de RECOLETA no puede tener más de 12 caracteres.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            if (StringUtils.IsNullOrWhiteSpace(config.Rubro))
                throw new BusinessException("No se configuró el parámetro 'RUBRO' en el archivo de configuración de RECOLETA.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            // The comparison is exact on the string, so "00" or " 0" would not be caught here.
            if (config.Rubro.Equals("0"))
                throw new BusinessException("El parámetro 'RUBRO' en el archivo de configuracion de RECOLETA no puede ser 0", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            if (config.Rubro.Length > 4)
                throw new BusinessException("El parámetro 'RUBRO' en el archivo de configuración de RECOLETA no puede tener más de 4 caracteres.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            if (StringUtils.IsNullOrWhiteSpace(config.RutaTransferExecutable))
                throw new BusinessException("No se configuró el parámetro 'RUTA_TRANSFER' en el archivo de configuración de RECOLETA.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            // The executable is checked at load time, so a missing program stops the sale before
            // any record is built.
            if (!File.Exists(config.RutaTransferExecutable))
                throw new BusinessException(string.Format("No se encontró el ejecutable {0}", config.RutaTransferExecutable), Commons.Exceptions.ExceptionType.ConfigurationProblem);

            if (!StringUtils.IsNullOrWhiteSpace(config.ArchivoLog))
            {
                try
                {
                    // An empty append creates the log file if it is missing, to check that it can
                    // be written.
                    if (!File.Exists(config.ArchivoLog))
                    {
                        File.AppendAllText(config.ArchivoLog, "");
                    }
                }
                catch
                {
                    // If the log cannot be created, logging is turned off for this call instead of
                    // failing the sale.
                    config.ArchivoLog = null;
                }
            }


            return config;
        }

        /// <summary>
        /// Builds the prefix shared by every record: "record:", the record type, the contract
        /// number, the document code, the series and the number, each followed by the separator.
        /// Example: type "C", contract "ABC123", sale to a Responsable customer gives
        /// "record:C|ABC123|1|" followed by the series and number fields.
        /// </summary>
        private string WriteCommonData(IFactura factura, bool isRollbackFactura, string parameters, DbConnection sqlConnection, Config config, bool isPago, string tipoRegistro)
        {
            //IENUMERABLE (HEADER Y TAIL)
            string data = "record:";
            data += tipoRegistro;
            data += separacion;

            data += config.NroContrato;
            data += separacion;

            int codigoComprobante = 0;
            // Code by document kind: 1 for a sale to Responsable and 6 for any other condition, 3
            // for a return to Responsable and 8 for any other condition.
            if (!factura.TipoDocumentoEsDevolucion)
            {
                if (factura.TipoDocumentoCondicionIVA == CondicionIVA.Responsable)
                    codigoComprobante = 1;
                else
                    codigoComprobante = 6;
            }
            else
            {
                if (factura.TipoDocumentoCondicionIVA == CondicionIVA.Responsable)
                    codigoComprobante = 3;
                else
                    codigoComprobante = 8;
            }



            data += codigoComprobante;
            data += separacion;

            data += StringUtils.LimitMaxLength(factura.SerieInterna.ToString(), 4, true);
            data += separacion;

            data += StringUtils.LimitMaxLength(factura.NumeroInterno.ToString(), 8, true);
            data += separacion;

            return data;
        }
        /// <summary>
        /// Appends the header fields after the prefix: date, time, a fixed DNI field of eight
        /// zeros, the customer identification, the status, the POS number and the date again. There
        /// is no trailing separator.
        /// </summary>
        private string WriteCabeceraComprobante(IFactura factura, bool isRollbackFactura, string parameters, DbConnection sqlConnection, Config config)
        {
            string data = "";

            data += StringUtils.FormatString("{0:yyyyMMdd}", factura.FechaDocumento);
            data += separacion;

            data += StringUtils.FormatString("{0:HHmm}", factura.FechaDocumento);
            data += separacion;
            data += "DNI";
            data += separacion;
            // The fixed DNI field is always eight zeros, whatever the customer's data.
            data += "0".PadLeft(8, '0');
            data += separacion;

            string tipo = "";
            string nroIdentificacion = "";
            // The tax registration number takes priority over the customer document. With neither,
            // a CUIT of eleven zeros is written, which is the case for EmptyFactura in voids.
            if (!StringUtils.IsNullOrWhiteSpace(factura.NumRegImpositivo))
            {
                tipo = "CUIT";
                nroIdentificacion = DocSinSeparaciones(factura.NumRegImpositivo);
            }
            else if (!StringUtils.IsNullOrWhiteSpace(factura.ClienteNroDocumento))
            {
                tipo = "DNI";
                nroIdentificacion = DocSinSeparaciones(factura.ClienteNroDocumento);
            }
            else
            {
                tipo = "CUIT";
                nroIdentificacion = "0".PadLeft(11, '0');
            }

            // When only separators are entered, for example "--", DocSinSeparaciones returns an
            // empty string, and two empty fields are written so the column count stays the same.
            if (!StringUtils.IsNullOrWhiteSpace(nroIdentificacion))
                data += tipo + separacion + StringUtils.LimitMaxLength(nroIdentificacion, 11, true) + separacion;
            else
                data += separacion.ToString() + separacion;

            string estado = "N";
            // "A" marks a rollback or void and "N" a normal sale.
            if (isRollbackFactura)
                estado = "A";

            data += estado;
            data += separacion;
            data += StringUtils.LimitMaxLength(factura.POSNumero.ToString(), 2, true);
            data += separacion;
            data += StringUtils.FormatString("{0:yyyyMMdd}", factura.FechaDocumento);

            return data;
        }
        /// <summary>
        /// Writes the detail fields after the prefix: the rate, the net amount, the tax, a fixed
        /// "0.00", the rubro and the item count. Example: rate 21 with 108.9 total and 18.9 tax
        /// gives a rate of 21 rounded, 90 net and 18.9 tax, each rounded to two places.
        /// </summary>
        private string WriteDetalleComprobante(decimal alicuota, decimal totalLineas, decimal totalImpuestos, double cantArticulos, Config config)
        {
            string data = "";

            data += StringUtils.ToEnUsString(Math.Round(alicuota, CIFRAS_REDONDEO));
            data += separacion;

            // The net amount is taken as the discounted total minus its tax, computed before
            // rounding.
            data += StringUtils.ToEnUsString(Math.Round(totalLineas - totalImpuestos, CIFRAS_REDONDEO));
            data += separacion;

            data += StringUtils.ToEnUsString(Math.Round(totalImpuestos, CIFRAS_REDONDEO));
            data += separacion;

            data += "0.00";
            data += separacion;

            data += config.Rubro;
            data += separacion;

            // cantArticulos is a double, printed with a decimal point like the other amounts.
            data += StringUtils.LimitMaxLength(cantArticulos.ToString(System.Globalization.CultureInfo.InvariantCulture), 12, true);

            return data;
        }

        /// <summary>
        /// Writes the payment fields: a one-character method code, the card code, the installments
        /// and the amount. Lookup tries the specific payment-type code first and then the enum name
        /// of the payment type; if neither is mapped, the sale fails with a configuration error.
        /// </summary>
        private String WriteFormaPago(IFactura factura, TipoMPago tipoMPago, String tipoMedioPagoCod, String monedaCodigo, String tarjetaCreditoCodigo, int tarjetaCreditoCuotas, bool tarjetaCreditoEsDebito, decimal monto, Config config)
        {
            string data = "";

            string mapeo = "";
            if (config.MapeoTipoMedioPago.ContainsKey(tipoMedioPagoCod.ToUpper()))
                mapeo = config.MapeoTipoMedioPago[tipoMedioPagoCod.ToUpper()];
            else if (config.MapeoTipoMedioPago.ContainsKey(tipoMPago.ToString().ToUpper()))
                mapeo = config.MapeoTipoMedioPago[tipoMPago.ToString().ToUpper()];
            else
            {
                throw new BusinessException(string.Format("No se configuró el mapeo para el medio de pago '{0}'. INTERFAZ Recoleta Version:{1}", tipoMPago, version), Commons.Exceptions.ExceptionType.ConfigurationProblem);
            }

            // Only mapping "1" changes with the currency: paid in USD it becomes "4", and every
            // other mapping is sent as configured.
            if (mapeo == "1" && monedaCodigo == MonedaCod_Dolar)
                mapeo = "4";

            // The mall's payment-method code is a single character.
            if (mapeo.Length > 1)
                throw new BusinessException("El mapeo de los medios de pago está mal configurado. Los valores deben ser de 1 solo caracter en la INTERFAZ Recoleta.", Commons.Exceptions.ExceptionType.ConfigurationProblem);

            data += StringUtils.LimitMaxLength(mapeo, 1, true);
            data += separacion;

            string mapeoTarjeta = "";
            string tarjeta = tarjetaCreditoCodigo != null ? tarjetaCreditoCodigo.ToUpper() : "";
            // Without a card code the card and installment fields stay empty. With one, a missing
            // mapping fails the sale.
            if (!StringUtils.IsNullOrEmpty(tarjeta))
            {
                if (config.MapeoTarjetasCredito.ContainsKey(tarjeta))
                    mapeoTarjeta = config.MapeoTarjetasCredito[tarjeta];
                else
                    throw new BusinessException(StringUtils.FormatString("No se configuró el mapeo para la tarjeta de crédito de código '{0}' Interfas Recoleta Versión {1}.", tarjeta, version), Commons.Exceptions.ExceptionType.ConfigurationProblem);

                // Card codes longer than two characters are rejected instead of being truncated by
                // LimitMaxLength.
                if (mapeoTarjeta.Length > 2)
                    throw new BusinessException("El mapeo de las tarjetas de crédito está mal configurado. Los valores deben tener 2 caracteres para la INTERFAZ Recoleta.", Commons.Exceptions.ExceptionType.ConfigurationProblem);
            }

            data += StringUtils.LimitMaxLength(mapeoTarjeta, 2, true);
            data += separacion;

            // Installments are written only when a card mapping exists, so cash payments leave
            // this field empty.
            data += StringUtils.IsNullOrEmpty(mapeoTarjeta) ? "" : StringUtils.LimitMaxLength(tarjetaCreditoCuotas.ToString(),2,true);
            data += separacion;

            data += StringUtils.ToEnUsString(Math.Round(monto, CIFRAS_REDONDEO));

            return data;
        }

        private string GetDecimalIn6_2_Format(decimal value)
        {
            return StringUtils.ToEnUsString(value).PadLeft(9, '0');
        }

        /// <summary>
        /// Keeps only the characters that int.TryParse accepts one at a time, dropping dashes, dots
        /// and spaces. Example: "20-12345678-9" becomes "20123456789".
        /// </summary>
        private static string DocSinSeparaciones(string documento)
        {
            string nroIdentificacion = "";
            foreach (var caracter in documento)
            {
                int value = -1;
                if (int.TryParse(caracter.ToString(), out value))
                    nroIdentificacion += caracter;
            }

            return nroIdentificacion;
        }

        /// <summary>
        /// A minimal invoice used for voids. It backs only the members that the rollback header
        /// path reads (date, number, series, document kind, IVA condition, identification and POS)
        /// and returns empty lists for lines and payments. Most other members throw
        /// NotSupportedException, so any new field read on the rollback path needs a value here
        /// first.
        /// </summary>
        class EmptyFactura : IFactura
        {
            public long Referencia
            {
                get { return 0; }
            }

            public List<IFacturaLinea> LineasReales
            {
                // A new empty list is returned on each read, so anything added to it is lost.
                get { return new List<IFacturaLinea>(); }
            }

            public List<IFacturaMedioPago> IFacturaMediosPagoSinVales
            {
                get { return new List<IFacturaMedioPago>(); }
            }

            public List<IFacturaTerminoPago> IFacturaTerminosPagos
            {
                get { throw new NotSupportedException(); }
            }

            public string Direccion
            {
                get { throw new NotSupportedException(); }
            }

            public decimal GetTotalRecargoAbsEmpresa()
            {
                throw new NotSupportedException();
            }

            public decimal GetTotalInteresesPlanesPago()
            {
                throw new NotSupportedException();
            }

            public string ClienteString
            {
                get { throw new NotSupportedException(); }
            }
            public string ClienteDireccion
            {
                get { throw new NotSupportedException(); }
            }

            /// <summary>
            /// An empty document together with a null tax number sends the header to the all-zero
            /// CUIT branch.
            /// </summary>
            public string ClienteNroDocumento
            {
                get { return ""; }
            }
            public string ClienteTipoDocIdentidad
            {
                get { return ""; }
            }
            public long? IDCliente
            {
                get { return null; }
            }

            public string NumRegImpositivo
            {
                get { return null; }
            }

            public string Mensaje
            {
                get { throw new NotSupportedException(); }
            }

            public string Observaciones
            {
                get { throw new NotSupportedException(); }
            }

            public string SucursalNombre
            {
                get { throw new NotSupportedException(); }
            }

            public string EmpresaNombre
            {
                get { throw new NotSupportedException(); }
            }

            public string NroRegImpositivoSucursal
            {
                get { throw new NotSupportedException(); }
            }

            public string SucursalDireccion
            {
                get { throw new NotSupportedException(); }
            }

            public string SucursalTelefonos
            {
                get { throw new NotSupportedException(); }
            }

            public string SucursalNroRegistroImpositivo
            {
                get { throw new NotSupportedException(); }
            }

            public string SucursalCodigoValidacionTC
            {
                get { throw new NotSupportedException(); }
            }

            DateTime fechaDocumento;
            public DateTime FechaDocumento
            {
                get { return fechaDocumento; }
                set { fechaDocumento = value; }
            }

            /// <summary>
            /// Tax totals are zero for any rate, because a void carries no lines.
            /// </summary>
            public decimal GetTotalIVA(decimal ptajeImpuesto)
            {
                return 0;
            }

            public decimal GetTotalMontoGravado(decimal ptajeImpuesto)
            {
                return 0;
            }

            public string TipoDocumentoNombre
            {
                get { throw new NotSupportedException(); }
            }

            bool esDevolucion;
            public bool TipoDocumentoEsDevolucion
            {
                get { return esDevolucion; }
                set { esDevolucion = value; }
            }

            ModoTipoDocumento modoTipoDocumento;
            public ModoTipoDocumento TipoDocumentoModo
            {
                get { return modoTipoDocumento; }
                set { modoTipoDocumento = value; }
            }

            bool esManual;
            public bool TipoDocumentoEsManual
            {
                get { return esManual; }
                set { esManual = value; }
            }

            CondicionIVA tipoDocumentoCondicionIVA;
            public CondicionIVA TipoDocumentoCondicionIVA
            {
                get { return tipoDocumentoCondicionIVA; }
                set { tipoDocumentoCondicionIVA = value; }
            }

            public CondicionIVA ClienteCondicionIVA
            {
                get { throw new NotSupportedException(); }
            }

            string serieInterna;
            public string SerieInterna
            {
                get { return serieInterna; }
                set { serieInterna = value; }
            }

            long numeroInterno;
            public long NumeroInterno
            {
                get { return numeroInterno; }
                set { numeroInterno = value; }
            }

            public string SerieYNroInterno
            {
                get { throw new NotSupportedException(); }
            }

            public string SerieYNroPreimpreso
            {
                get { throw new NotSupportedException(); }
            }

            public long CajeroNumero
            {
                get { throw new NotSupportedException(); }
            }

            public string CajeroNombre
            {
                get { throw new NotSupportedException(); }
            }

            public long IDVendedor
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }
            long vendedorNumero;
            public long VendedorNumero
            {
                get { return vendedorNumero; }
                set { vendedorNumero = value; }
            }

            public string VendedorNombreUsuario
            {
                get { throw new NotSupportedException(); }
            }

            /// <summary>
            /// Set to 1 by ReportarAnulacionFormulario and written to the two-character POS field
            /// of the header.
            /// </summary>
            int numeroPOS;
            public int POSNumero
            {
                get { return numeroPOS; }
                set { numeroPOS = value; }
            }


            public double Descuento
            {
                get { throw new NotSupportedException(); }
            }
            public double DescuentoTotalPorcentaje
            {
                get { throw new NotSupportedException(); }
            }
            /// <summary>
            /// Reading this throws. That is acceptable because the discount is used only in the
            /// detail step, which rollback skips.
            /// </summary>
            public double DescuentoTotalPorcentajeSinConsiderarVales
            {
                get { throw new NotSupportedException(); }
            }

            public string MonedaCodigo
            {
                get { throw new NotSupportedException(); }
            }

            public string MonedaNombre
            {
                get { throw new NotSupportedException(); }
            }

            public string MonedaSimbolo
            {
                get { throw new NotSupportedException(); }
            }

            public string FormaPago
            {
                get { throw new NotSupportedException(); }
            }

            public decimal Monto
            {
                get { throw new NotSupportedException(); }
            }

            public decimal Redondeo
            {
                get { throw new NotSupportedException(); }
            }

            public decimal TotalNeto
            {
                get { throw new NotSupportedException(); }
            }

            public decimal TotalDescuentos
            {
                get { throw new NotSupportedException(); }
            }
            /// <summary>
            /// Settable but never assigned by this class, so it stays at zero unless set from
            /// outside.
            /// </summary>
            decimal totalImpuestos;
            public decimal TotalImpuestos
            {
                get { return totalImpuestos; }
                set { totalImpuestos = value; }
            }
            decimal totalFinalIVAIncl;
            public decimal TotalFinalIVAIncl
            {
                get { return totalFinalIVAIncl; }
                set { totalFinalIVAIncl = value; }
            }

            public decimal Recargo
            {
                get { throw new NotSupportedException(); }
            }

            public decimal ValorCotizacion
            {
                get { throw new NotSupportedException(); }
            }

            public bool EsReimpresion
            {
                get { throw new NotSupportedException(); }
            }

            public bool HasValeAutoGenerado
            {
                get { throw new NotSupportedException(); }
            }

            public long? ValeAutogeneradoID
            {
                get { throw new NotSupportedException(); }
            }

            public string ValeAutogeneradoSimboloMoneda
            {
                get { throw new NotSupportedException(); }
            }

            public decimal ValeAutogeneradoMonto
            {
                get { throw new NotSupportedException(); }
            }

            public bool HasValeVendido
            {
                get { throw new NotSupportedException(); }
            }

            public long? ValeVendidoID
            {
                get { throw new NotSupportedException(); }
            }

            public string ValeVendidoSimboloMoneda
            {
                get { throw new NotSupportedException(); }
            }

            public decimal ValeVendidoMonto
            {
                get { throw new NotSupportedException(); }
            }

            public string ValeVendidoComentarios
            {
                get { throw new NotSupportedException(); }
            }

            public bool HasMedioPagoVale
            {
                get { throw new NotSupportedException(); }
            }

            public bool HasTarjetaFidelizacion
            {
                get { throw new NotSupportedException(); }
            }

            public string TarjetaFidelizacionNombre
            {
                get { throw new NotSupportedException(); }
            }

            public decimal TarjetaFidelizacionPuntos
            {
                get { throw new NotSupportedException(); }
            }

            public string NroFacturaAnulacion
            {
                get { throw new NotSupportedException(); }
            }

            public long ImpuestoEmpresaID
            {
                get { throw new NotSupportedException(); }
            }

            public double ImpuestoEmpresaTasa
            {
                get { throw new NotSupportedException(); }
            }
        }
    }
}
