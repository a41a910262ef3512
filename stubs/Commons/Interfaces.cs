// Stand-in for the host's shared library: the extension interfaces that the host calls.
using System;
using System.Collections.Generic;
using System.Data.Common;
using MileLio.Commons.Utils.GeneradorDocs;

namespace MileLio.Commons.Interfaces
{
    public interface IExtension
    {
        string CodeName { get; }
    }

    public interface IShopping
    {
        bool ImprimirResultadoEnFactura { get; }

        string ReportarVenta(IFactura factura, bool isRollbackFactura, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection);

        string ReportarAnulacionFormulario(string serie, long numero, CondicionIVA condIVa, bool esDevolucion, DateTime fechaAnulacion, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection);

        string ReportarCierreCaja(IArqueoCaja arqueo, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection);
    }

    public enum MapeCodigosSistemaTipoEntidad
    {
        MedioPago,
        TarjetaCredito
    }

    public interface IMapeoCodigosSistema
    {
        MapeCodigosSistemaTipoEntidad Entidad { get; }
        string CodigoMileLio { get; }
        string CodigoExterno { get; }
    }

    public interface IArqueoCaja
    {
    }
}
