/*
 * Converts a DataSet to and from JSON as three arrays in a fixed order. First comes Tables, where
 * each entry is an object keyed by table name whose value DataTableJsonConverter writes and reads.
 * Relations and then ExtendedProperties follow. Reading walks the tokens in that same order, so
 * tables exist before relations look up their columns by name, and ExtendedProperties is only read
 * after a Relations section. Relations are stored as names and comma-joined column lists, and they
 * are rebuilt without constraints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GalteNo.Helpers.Serializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GalteNo.Helpers.JsonConverters
{

    public class DataSetConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            DataSet dataSet = (DataSet)value;

            // When the serializer uses a DefaultContractResolver, table names pass through its
            // naming rules, and the reader later takes that resolved name as the table name.
            DefaultContractResolver? resolver = serializer.ContractResolver as DefaultContractResolver;

            DataTableJsonConverter? dataTableConverter = new DataTableJsonConverter();

            writer.WriteStartObject();
            writer.WritePropertyName("Tables");

            writer.WriteStartArray();
            foreach (DataTable table in dataSet.Tables)
            {
                writer.WriteStartObject();
                writer.WritePropertyName(resolver != null ? resolver.GetResolvedPropertyName(table.TableName) : table.TableName);

                (dataTableConverter).WriteJson(writer, table, serializer);

                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            writer.WritePropertyName("Relations");
            writer.WriteStartArray();
            foreach (DataRelation relation in dataSet.Relations)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("RelationName");
                serializer.Serialize(writer, relation.RelationName);
                writer.WritePropertyName("ParentTableName");
                serializer.Serialize(writer, relation.ParentTable.TableName);
                writer.WritePropertyName("ChildTableName");
                serializer.Serialize(writer, relation.ChildTable.TableName);
                writer.WritePropertyName("ParentColumnNames");
                // Multi-column keys are joined with commas, e.g. columns Id and Line become
                // "Id,Line". They are split on commas when read, so these column names must not
                // contain commas to round-trip.
                serializer.Serialize(writer, string.Join(",", relation.ParentColumns.Select(s => s.ColumnName).ToArray()));
                writer.WritePropertyName("ChildColumnNames");
                serializer.Serialize(writer, string.Join(",", relation.ChildColumns.Select(s => s.ColumnName).ToArray()));
                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            writer.WritePropertyName("ExtendedProperties");
            writer.WriteStartArray();
            foreach (DictionaryEntry entry in dataSet.ExtendedProperties)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("Key");
                serializer.Serialize(writer, entry.Key);
                writer.WritePropertyName("Value");
                serializer.Serialize(writer, entry.Value);
                writer.WriteEndObject();
            }

            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // A DataSet subclass is built through its parameterless constructor, so any tables it
            // creates there are filled in place rather than added again.
            DataSet dataSet = objectType == typeof(DataSet)
                ? new DataSet()
                : (DataSet)Activator.CreateInstance(objectType);

            DataTableJsonConverter? dataTableConverter = new DataTableJsonConverter();
            reader.ReadAndAssert();

            if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "Tables")
            {
                reader.ReadAndAssert();

                // Steps past the array start onto the first wrapper object, or straight onto
                // EndArray when there are no tables.
                reader.ReadAndAssert();

                while (reader.TokenType != JsonToken.EndArray)
                {
                    reader.ReadAndAssert();

                    // The table converter consumes the name and the whole table object, and it
                    // leaves the reader on that table's closing brace.
                    while (reader.TokenType == JsonToken.PropertyName)
                    {
                        DataTable? table = dataSet.Tables[(string)reader.Value];
                        // Remembering whether the table already existed avoids adding it twice,
                        // which DataTableCollection.Add rejects for a table already in the
                        // collection.
                        bool isExistingTable = table != null;
                        table = (DataTable)(dataTableConverter).ReadJson(reader, typeof(DataTable), table, serializer);

                        if (!isExistingTable)
                            dataSet.Tables.Add(table);

                        reader.ReadAndAssert();
                    }

                    reader.ReadAndAssert();
                }

                // Moves onto the Relations property name. If it is absent, relations and extended
                // properties are skipped and only tables are returned.
                reader.ReadAndAssert();
            }

            if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "Relations")
            {
                reader.ReadAndAssert();

                reader.ReadAndAssert();

                while (reader.TokenType != JsonToken.EndArray)
                {
                    reader.ReadAndAssert();

                    string? relationName = string.Empty;
                    string? parentTableName = string.Empty;
                    string? childTableName = String.Empty;
                    string? parentColumnNames = string.Empty;
                    string? childColumnNames = string.Empty;

                    // Keys are matched by name, so their order inside a relation object does not
                    // matter, and a missing key leaves its value empty.
                    while (reader.TokenType == JsonToken.PropertyName)
                    {
                        string? key = (string)reader.Value;
                        reader.ReadAndAssert();

                        string? value = (string)reader.Value;
                        if (key == "RelationName")
                            relationName = value;
                        if (key == "ParentTableName")
                            parentTableName = value;
                        if (key == "ChildTableName")
                            childTableName = value;
                        if (key == "ParentColumnNames")
                            parentColumnNames = value;
                        if (key == "ChildColumnNames")
                            childColumnNames = value;
                        reader.ReadAndAssert();
                    }

                    var parentColumns = new List<DataColumn>();
                    // Both tables must already be loaded to resolve these columns, which is why
                    // Tables is read first.
                    foreach (var c in parentColumnNames.Split(','))
                    {
                        parentColumns.Add(dataSet.Tables[parentTableName].Columns[c]);
                    }

                    var childColumns = new List<DataColumn>();
                    foreach (var c in childColumnNames.Split(','))
                    {
                        childColumns.Add(dataSet.Tables[childTableName].Columns[c]);
                    }

                    // With createConstraints false, only the navigation link is added, with no
                    // unique or foreign key constraints, so rows that break the key relationship
                    // still load.
                    DataRelation? relation = new DataRelation(relationName, parentColumns.ToArray(), childColumns.ToArray(), createConstraints: false);
                    dataSet.Relations.Add(relation);

                    reader.ReadAndAssert();
                }
                // Moves past the Relations array onto the next property name, or onto the data
                // set's closing brace.
                reader.ReadAndAssert();

                if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "ExtendedProperties")
                {
                    reader.ReadAndAssert();

                    reader.ReadAndAssert();

                    while (reader.TokenType != JsonToken.EndArray)
                    {
                        reader.ReadAndAssert();
                        string key = string.Empty;
                        object value = null;
                        // Key and Value are expected in that order, and a missing Key leaves an
                        // empty-string key.
                        if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "Key")
                        {
                            reader.ReadAndAssert();
                            key = (string)reader.Value;
                        }
                        reader.ReadAndAssert();
                        if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "Value")
                        {
                            reader.ReadAndAssert();
                            // The raw token value is used, so with JsonHelper's settings 1.5 comes
                            // back as a decimal and 3 as a long.
                            value = reader.Value;
                        }
                        // Hashtable.Add throws on a duplicate key, so each key may appear only
                        // once.
                        dataSet.ExtendedProperties.Add(key, value);
                        reader.ReadAndAssert();

                        reader.ReadAndAssert();
                    }
                }
                // Leaves the reader on the data set's closing brace, where the serializer expects
                // a converter to stop.
                reader.ReadAndAssert();

            }

            return dataSet;
        }

        public override bool CanConvert(Type valueType)
        {
            return typeof(DataSet).IsAssignableFrom(valueType);
        }
    }
}
