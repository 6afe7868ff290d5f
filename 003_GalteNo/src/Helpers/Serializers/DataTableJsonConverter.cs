/*
 * Replaces Newtonsoft's DataTable conversion with a layout that carries column types. A table is
 * an object with a Columns array of one-property objects that map each column name to its type's
 * full name, followed by a Data array of row objects. Reading rebuilds the typed columns first,
 * then deserializes each cell into its column's type, recursing for columns whose type is
 * DataTable. ReadJson also accepts the table as a named property, as DataSetConverter passes it,
 * and takes the table name from that property.
 */
using System;
using System.Data;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace GalteNo.Helpers.Serializers
{
    public class DataTableJsonConverter : DataTableConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // An existing table passed in by DataSetConverter is reused, so the columns and rows
            // read here are appended to it.
            DataTable dt = existingValue as DataTable;
            if (dt == null)
            {
                // handle CreateInstance because we cant pass any arguments:
                // DataTable(String tableName, String tableNamespace)
                dt = objectType == typeof(DataTable)
                    ? new DataTable()
                    : (DataTable)Activator.CreateInstance(objectType);
            }

            // DataTable is wrapped in an object
            if (reader.TokenType == JsonToken.PropertyName && dt != null)
            {
                // This branch runs on the name inside a DataSet wrapper. The name becomes
                // TableName, and a null value yields an empty table with only that name.
                dt.TableName = (string)reader.Value;

                reader.ReadAndAssert();

                if (reader.TokenType == JsonToken.Null)
                {
                    return dt;
                }
            }

            ReadDataTable(reader, dt, serializer);

            return dt;
        }

        /// <summary>
        /// Expects Columns before Data and leaves the reader on the table's closing brace. A nested
        /// table relies on that position so its parent row can continue.
        /// </summary>
        private DataTable ReadDataTable(JsonReader reader, DataTable dt, JsonSerializer serializer)
        {
            reader.ReadAndAssert();

            if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "Columns")
            {
                reader.ReadAndAssert();

                // Steps onto the first column object, or onto EndArray for a table with no
                // columns.
                reader.ReadAndAssert();

                while (reader.TokenType != JsonToken.EndArray)
                {
                    reader.ReadAndAssert();

                    CreateColumn(reader, dt);

                    reader.ReadAndAssert();
                }
            }
            else
            {
                throw JsonSerializationExceptionHelper.Create(reader, StringUtils.FormatWith("Unexpected JSON token when reading DataTable. Expected StartArray, got {0}.", CultureInfo.InvariantCulture, reader.TokenType));
            }

            reader.ReadAndAssert();

            if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "Data")
            {
                reader.ReadAndAssert();

                reader.ReadAndAssert();

                while (reader.TokenType != JsonToken.EndArray)
                {
                    CreateRow(reader, dt, serializer);

                    reader.ReadAndAssert();
                }
            }
            else
            {
                throw JsonSerializationExceptionHelper.Create(reader, StringUtils.FormatWith("Unexpected JSON token when reading DataTable. Expected StartArray, got {0}.", CultureInfo.InvariantCulture, reader.TokenType));
            }

            reader.ReadAndAssert();

            return dt;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            DataTable table = (DataTable)value;

            DefaultContractResolver resolver = serializer.ContractResolver as DefaultContractResolver;

            writer.WriteStartObject();
            writer.WritePropertyName("Columns");

            writer.WriteStartArray();
            foreach (DataColumn column in table.Columns)
            {
                writer.WriteStartObject();
                writer.WritePropertyName(resolver != null ? resolver.GetResolvedPropertyName(column.ColumnName) : column.ColumnName);
                // Only the full name is written, not the assembly-qualified name, so reading
                // resolves it with Type.GetType.
                serializer.Serialize(writer, column.DataType.FullName);
                writer.WriteEndObject();
            }

            writer.WriteEndArray();
            writer.WritePropertyName("Data");

            writer.WriteStartArray();
            foreach (DataRow row in table.Rows)
            {
                writer.WriteStartObject();
                foreach (DataColumn column in row.Table.Columns)
                {
                    object columnValue = row[column];

                    // With NullValueHandling.Ignore, null and DBNull cells are left out, and when
                    // read back those cells keep the new row's default of DBNull.
                    if (serializer.NullValueHandling == NullValueHandling.Ignore && (columnValue == null || columnValue == DBNull.Value))
                    {
                        continue;
                    }

                    // Cell names use the same resolver as the column list, so CreateRow finds each
                    // column under the name it was written with.
                    writer.WritePropertyName(resolver != null ? resolver.GetResolvedPropertyName(column.ColumnName) : column.ColumnName);
                    serializer.Serialize(writer, columnValue);
                }
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        private void CreateColumn(JsonReader reader, DataTable dt)
        {
            DataColumn column = new DataColumn();

            while (reader.TokenType == JsonToken.PropertyName)
            {
                string propertyName = (string)reader.Value;

                // Each column object is expected to hold a single name-type pair.
                column.ColumnName = propertyName;

                reader.ReadAndAssert();

                // Type.GetType finds a name that is not assembly-qualified only in the calling
                // assembly and the core library, as with System.String or System.Int32. DataTable
                // lives elsewhere, so it is mapped explicitly.
                string type = (string)reader.Value;

                // write the column name and data type
                if (type == typeof (DataTable).FullName)
                    column.DataType = typeof (DataTable);
                else
                    column.DataType = Type.GetType(type);
             
                dt.Columns.Add(column);

                reader.ReadAndAssert();
            }
        }

        private void CreateRow(JsonReader reader, DataTable dt, JsonSerializer serializer)
        {
            DataRow dr = dt.NewRow();

            reader.ReadAndAssert();

            while (reader.TokenType == JsonToken.PropertyName)
            {
                string columnName = (string)reader.Value;
                // Every row property must name a column declared in Columns.
                DataColumn column = dt.Columns[columnName];

                reader.ReadAndAssert();

                // write the row value
                if (column.DataType == typeof(DataTable))
                {
                    // A nested table is read into a new DataTable through the same Columns/Data
                    // layout, and the reader ends on that nested object's closing brace.
                    DataTable nestedTable = new DataTable();
                    dr[columnName] = ReadDataTable(reader, nestedTable, serializer);
                }
                else
                {
                    // A JSON null, or a value that deserializes to null, is stored as
                    // DBNull.Value, which DataRow uses for an empty cell.
                    object columnValue = reader.TokenType == JsonToken.Null ? DBNull.Value : serializer.Deserialize(reader, column.DataType) ?? DBNull.Value;
                    dr[columnName] = columnValue;
                }

                reader.ReadAndAssert();
            }

            dr.EndEdit();
            dt.Rows.Add(dr);
        }
    }
}
