// Stand-in for the host's shared library: the parameter names, the business exception and the
// string helpers that src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MileLio.Commons.Properties
{
    public static class ParametrosValues
    {
        public const string EXEC_PROG_AFTER_FACTURA_RECOLETA = "EXEC_PROG_AFTER_FACTURA_RECOLETA";
    }
}

namespace MileLio.Commons.Exceptions
{
    public enum ExceptionType
    {
        ConfigurationProblem
    }

    public class BusinessException : Exception
    {
        public BusinessException(string message, ExceptionType type)
            : base(message)
        {
        }
    }
}

namespace MileLio.Commons.Utils
{
    public static class StringUtils
    {
        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string FormatString(string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// Gives at most maxLength characters of value: the first ones when desdeElInicio is true,
        /// the last ones otherwise.
        /// </summary>
        public static string LimitMaxLength(string value, int maxLength, bool desdeElInicio)
        {
            if (value.Length <= maxLength)
                return value;

            return desdeElInicio ? value.Substring(0, maxLength) : value.Substring(value.Length - maxLength);
        }

        public static string ToEnUsString(decimal value)
        {
            return value.ToString(CultureInfo.GetCultureInfo("en-US"));
        }

        public static decimal SumIfAny<T>(this IEnumerable<T> source, Func<T, decimal> selector)
        {
            return source.Any() ? source.Sum(selector) : 0;
        }
    }
}
