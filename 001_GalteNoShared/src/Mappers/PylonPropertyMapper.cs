/*
 * Turns each row of a DataTable into a new TEntity, copying cells into the properties marked with
 * PylonPropertyName. MapTable finds the marked properties once and calls Map for each property of
 * each row. Map gets the column name from GetDataNames and skips the property when that name is
 * empty, the column is absent or the cell is DBNull. Otherwise ParsePrimitive converts the cell to
 * the property type and sets it. Results keep the table's row order, and an empty table gives an
 * empty list.
 */
using GalteNo.Shared.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

namespace GalteNo.Shared.Mappers;

public class PylonPropertyMapper<TEntity>
    where TEntity : class, new()
{
    public IEnumerable<TEntity> MapTable(DataTable table)
    {
        // Reflection runs once per call, not per row. The search includes inherited attributes.
        // Unmarked properties keep the values given by the parameterless constructor.
        var props = typeof(TEntity).GetProperties().Where(x => x.GetCustomAttributes(typeof(PylonPropertyName), true).Any()).ToList();
        List<TEntity> result = new List<TEntity>();

        foreach (DataRow row in table.Rows)
        {
            var resultItem = new TEntity();

            foreach (var prop in props)
            {
                Map(typeof(TEntity), row, prop, resultItem);
            }

            result.Add(resultItem);
        }

        return result;
    }

    /// <summary>
    /// The property must belong to type, because its name is looked up again there. entity is
    /// written in place and nothing is returned.
    /// </summary>
    public void Map(Type type, DataRow row, PropertyInfo prop, object entity)
    {
        var allColumnPropNames = GetDataNames(type, prop.Name);

        if (!string.IsNullOrWhiteSpace(allColumnPropNames)
            && row.Table.Columns.Contains(allColumnPropNames)
            && row[allColumnPropNames] != DBNull.Value)
        {
            ParsePrimitive(prop, entity, row[allColumnPropNames]);
        }
    }

    /// <summary>
    /// The attribute is matched by class name and only declared attributes are read. An empty
    /// string means "no column", and Map skips the property in that case.
    /// </summary>
    public string GetDataNames(Type type, string propertyName)
    {
        var dataName = type.GetProperty(propertyName).GetCustomAttributes(false)
                                                .Where(x => x.GetType().Name == nameof(PylonPropertyName)).FirstOrDefault() as PylonPropertyName;

        if (dataName != null)
        {
            return dataName.ValueName;
        }

        return string.Empty;
    }

    private bool IsNullableType(Type type)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
    }

    private void ParsePrimitive(PropertyInfo prop, object entity, object value)
    {
        var propType = prop.PropertyType;

        // Convert.ChangeType cannot target Nullable<T>, so the underlying type is used. For
        // example, an int? property with an Int64 cell of 5 gets 5 as Int32, which is then boxed
        // into the int?.
        var type = IsNullableType(propType) ? Nullable.GetUnderlyingType(propType) : propType;

        if (type.IsEnum)
        {
            // Enum.ToObject takes the integral cell value. For example, 1 for RtdeStatusEnum gives
            // Open.
            prop.SetValue(entity, Enum.ToObject(type, value), null);
            return;
        }

        // A failed conversion, such as a non-numeric string into int, throws and aborts the whole
        // MapTable call.
        prop.SetValue(entity, Convert.ChangeType(value, type), null);
    }
}
