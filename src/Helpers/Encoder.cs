/*
 * Returns Base64 of the text's UTF-8 bytes, so "ñ" gives "w7E=".
 */
using System;
using System.Text;

namespace BridaRia.Helpers
{
    public static class Encoder
    {
        public static string encode64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
