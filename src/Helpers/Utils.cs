/*
 * Follows InnerException down to the innermost exception and returns only that one's message.
 */
using System;

namespace BridaRia.Helpers
{
    public static class Utils
    {
        public static string getMessage(Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            return ex.Message;
        }
    }
}
