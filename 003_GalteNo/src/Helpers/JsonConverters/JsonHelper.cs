/*
 * Serializes and deserializes objects with Newtonsoft.Json using one set of options on both sides:
 * ISO dates, invariant culture, decimals for floating-point numbers, and the DataSet and DataTable
 * converters. With these options, data sets and tables round-trip through the custom layouts.
 */
using GalteNo.Helpers.Serializers;
using Newtonsoft.Json;
using System.Globalization;

namespace GalteNo.Helpers.JsonConverters;

public static class JsonHelper
{
    public static string Serialize(object o)
    {
        // Each call builds fresh settings, and Deserialize must keep the same options to read back
        // what Serialize wrote.
        JsonSerializerSettings iTemp = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            FloatParseHandling = FloatParseHandling.Decimal,
            Culture = CultureInfo.InvariantCulture,
            DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Unspecified,
            Converters = new JsonConverter[] { new DataSetConverter(), new DataTableJsonConverter() }
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(o, iTemp);
    }

    public static T Deserialize<T>(string json)
    {
        JsonSerializerSettings iTemp = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            FloatParseHandling = FloatParseHandling.Decimal,
            Culture = CultureInfo.InvariantCulture,
            DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Unspecified,
            Converters = new JsonConverter[] { new DataSetConverter(), new DataTableJsonConverter() }
        };
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, iTemp);
    }

}
