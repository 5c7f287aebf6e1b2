/*
 * Entity base whose identity is a Guid and which maps itself to and from ADO.NET rows by
 * reflection. Each column is matched to a property by its name or by a Column attribute name.
 * Values are converted on the way in by CopyFields and on the way out by GetPropertyValue.
 * BinaryFormatter handles ISerializable class properties in both directions.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Utility.Helpers;

namespace VPModel
{
  [DataContract]
  abstract public class UserDataEntity : Entity
  {
    protected Guid id = Guid.Empty;

    [DataMember]
    public Guid Id
    {
      get { return id; }
      set { id = value; }
    }

    public override bool HasSameId(Entity entity)
    {
      return entity is UserDataEntity ? Id == ((UserDataEntity)entity).Id : false;
    }

    virtual public void CopyFrom(DataRow dataRow)
    {
      CopyFields(dataRow);
    }

    protected void CopyFields(DataRow dataRow)
    {
      // copy fields
      foreach (var column in dataRow.Table.Columns)
      {
        var sourceName = ((DataColumn)column).ColumnName;
        var property = GetPropertyInfo(sourceName);
        var value = dataRow[sourceName];
        var setvalue = property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, value) : value;

        // A Hash column is expected as text and is parsed to ulong; if parsing fails, the text is
        // passed on unchanged.
        if (property.Name.IsSame("Hash"))
        {
          ulong hash = 0;

          if (ulong.TryParse((string)setvalue, out hash))
          {
            setvalue = hash;
          }
        }

        // Narrows short and long column values so they fit int properties.
        if (property.PropertyType == typeof(int))
        {
          if (setvalue is Int16)
            setvalue = (int)((short)setvalue);
          if (setvalue is Int64)
            setvalue = (int)((long)setvalue);
        }

        if (property.PropertyType == typeof(Guid) && value == DBNull.Value)
          setvalue = Guid.Empty;

        if (property.PropertyType == typeof(long) && value == DBNull.Value)
          setvalue = 0;

        if (property.PropertyType.IsClass && property.PropertyType.GetInterfaces().Contains(typeof(ISerializable)))
          setvalue = GetSerializedData(setvalue as byte[]);

        // Runs after the Guid and long cases, so those types get Guid.Empty and 0, while other
        // null columns become null.
        if (setvalue == DBNull.Value)
          setvalue = null;

        if (property.PropertyType == typeof(float) && value is double)
          setvalue = (float)(double)value;

        property.SetValue(this, setvalue, null);
      }
    }

    /// <summary>
    /// Looks up a public property by the exact column name first, then by a Column attribute whose
    /// Name equals it.
    /// </summary>
    private PropertyInfo GetPropertyInfo(string dataFieldName)
    {
      // first get by property name
      var property = GetType().GetProperty(dataFieldName);

      // get by column name
      if (property == null)
        property = GetType().GetProperties().FirstOrDefault(p => (p.GetAttribute<ColumnAttribute>().ValueOf(attr => attr.Name)) == dataFieldName);

      if (property == null)
        throw new Exception("Cannot find property {0} in user data entity {1}".FormatWith(dataFieldName, GetType().Name));

      return property;
    }

    private static object GetSerializedData(byte[] data)
    {
      if (data.IsNone())
        return null;
      using (var stream = new MemoryStream(data))
      {
        var formatter = new BinaryFormatter();
        return formatter.Deserialize(stream);
      }
    }

    private static byte[] GetSerializableData(ISerializable value)
    {
      if (value == null)
        return null;
      using (var stream = new MemoryStream())
      {
        var formatter = new BinaryFormatter();
        formatter.Serialize(stream, value);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Upserts this entity into a table that has exactly one primary-key column. An existing row
    /// found by that key is overwritten in place; otherwise a new row is filled and then added.
    /// Each table column must map to a property.
    /// </summary>
    public void AddToTable(DataTable table)
    {
      if (table.PrimaryKey.Length != 1)
        throw new Exception("Table must have one primary key column");

      // get datarow
      var pkColumn = table.PrimaryKey.FirstOrDefault();
      var value = GetPropertyValue(pkColumn.ColumnName);
      var row = table.Rows.Find(value);
      bool isNew = row == null;

      if (isNew)
        row = table.NewRow();

      foreach (var column in row.Table.Columns)
      {
        var dataFieldName = ((DataColumn)column).ColumnName;
        value = GetPropertyValue(dataFieldName);
        row[dataFieldName] = value;
      }

      if (isNew)
        table.Rows.Add(row);
    }

    private object GetPropertyValue(string dataFieldName)
    {
      PropertyInfo property = GetPropertyInfo(dataFieldName);
      object value = property.GetValue(this, null);

      // Guid.Empty is written as DBNull, mirroring CopyFields, and any other Guid is written as
      // its string text.
      if (property.PropertyType == typeof(Guid))
      {
        if ((Guid)value == Guid.Empty)
        {
          value = DBNull.Value;
        }
        else
        {
          value = value.ToString();
        }
      }

      if (property.PropertyType.IsClass && property.PropertyType.GetInterfaces().Contains(typeof(ISerializable)))
      {
        value = GetSerializableData(value as ISerializable);
      }

      return value;
    }
  }
}
