/*
 * Supplies the reader and exception helpers that the DataTable and DataSet converters call:
 * ReadAndAssert advances the reader or throws, and Create builds the exception with the reader's
 * path and position.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace GalteNo.Helpers.Serializers
{
    // Local forms of the Newtonsoft.Json internals that DataTableJsonConverter and DataSetConverter call.
    internal static class JsonReaderExtensions
    {
        public static void ReadAndAssert(this JsonReader reader)
        {
            // Read returns false at the end of input, which is reported as truncated JSON.
            if (!reader.Read())
            {
                throw JsonSerializationExceptionHelper.Create(reader, "Unexpected end when reading JSON.");
            }
        }
    }

    internal static class JsonSerializationExceptionHelper
    {
        public static JsonSerializationException Create(JsonReader reader, string message)
        {
            var lineInfo = reader as IJsonLineInfo;
            // Readers without line information report line and position 0.
            return lineInfo != null && lineInfo.HasLineInfo()
                ? new JsonSerializationException(message, reader.Path, lineInfo.LineNumber, lineInfo.LinePosition, null)
                : new JsonSerializationException(message, reader.Path, 0, 0, null);
        }
    }

    internal static class StringUtils
    {
        public static string FormatWith(string format, IFormatProvider provider, object arg0) => string.Format(provider, format, arg0);
    }
}
