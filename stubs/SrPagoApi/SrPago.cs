// Stand-in for the SrPagoApi library and the payment gateway behind it: a small in-memory
// replacement written from the site's calls. Customers, cards, charges and payments live in
// memory while the site runs; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SrPagoApi.Response;

namespace SrPagoApi
{
    public static class SrPago
    {
        public static string ApiKey { get; set; }
        public static string ApiSecret { get; set; }
        public static bool LiveMode { get; set; }

        private static int lastId;

        internal static void Authenticate()
        {
            if (String.IsNullOrEmpty(ApiKey) || String.IsNullOrEmpty(ApiSecret))
                throw new SrPagoException("ApiKey and ApiSecret are required");
        }

        internal static object Required(Dictionary<string, object> parameters, string name)
        {
            object value;
            if (parameters == null || !parameters.TryGetValue(name, out value) || String.IsNullOrEmpty(value?.ToString()))
                throw new InvalidParamException("Parameter " + name + " is required");
            return value;
        }

        internal static int NextId()
        {
            return Interlocked.Increment(ref lastId);
        }

        internal static Task<T> Answer<T, R>(R result) where T : ApiResponse<R>, new()
        {
            return Task.FromResult(new T { success = true, result = result });
        }

        internal static Task<T> Refuse<T>(string code, string message) where T : ApiResponse, new()
        {
            return Task.FromResult(new T { success = false, error = new Error { code = code, message = message } });
        }
    }

    public class SrPagoException : Exception
    {
        public SrPagoException(string message) : base(message) { }
    }

    public class InvalidParamException : SrPagoException
    {
        public InvalidParamException(string message) : base(message) { }
    }
}
