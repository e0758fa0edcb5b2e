/*
 * Wraps Json.NET and XmlSerializer to save objects to files and strings and read them back. It
 * also turns byte counts into scaled values with unit names for display. The file and string
 * helpers reject a null object or type, and an empty path, with ArgumentNullException. The
 * exception is an empty JSON string, which deserializes to null. BytesProgress and
 * ConvertMemoryToString both build their text from ConvertBytes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BraleTra.ServiceTypes
{
  public static class Utilities
  {
    public static void JsonSerializeToFile(object obj, string path)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");

      if (string.IsNullOrEmpty(path))
        throw new ArgumentNullException("path");

      // Null members are left out of the output, and the StreamWriter creates or overwrites the
      // file at path.
      JsonSerializer serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
      using (StreamWriter sw = new StreamWriter(path))
      using (JsonWriter writer = new JsonTextWriter(sw))
      {
        serializer.Serialize(writer, obj);
        writer.Close();
      }
    }

    public static object JsonDeserializeFromFile(Type type, string path)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      if (string.IsNullOrEmpty(path))
        throw new ArgumentNullException("path");

      JsonSerializer serializer = new JsonSerializer();

      using (StreamReader file = new StreamReader(path))
      using (JsonReader reader = new JsonTextReader(file))
      {
        // The result is typed as object, so callers cast it to the requested type.
        object obj = serializer.Deserialize(reader, type);
        reader.Close();
        return obj;
      }
    }

    public static string JsonSerializeToString(object obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");

      JsonSerializer serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };

      StringBuilder sb = new StringBuilder();
      // The writer fills sb, which is read only after the writer is closed.
      StringWriter writer = new StringWriter(sb, CultureInfo.InvariantCulture);

      serializer.Serialize(writer, obj);
      writer.Close();

      return sb.ToString();
    }

    public static object JsonDeserializeFromString(Type type, string jsonString)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      // Null or empty input returns null rather than throwing, so callers must handle a null
      // result.
      if (string.IsNullOrEmpty(jsonString))
        return null;

      JsonSerializer serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
      TextReader reader = new StringReader(jsonString);

      return serializer.Deserialize(reader, type);
    }
    
    public static void XmlSerializeToFile(object obj, string path)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");

      if (string.IsNullOrEmpty(path))
        throw new ArgumentNullException("path");

      // The serializer is built from the runtime type, so a derived object is written with its own
      // members.
      XmlSerializer serializer = new XmlSerializer(obj.GetType());

      using (TextWriter writer = new StreamWriter(path))
      {
        serializer.Serialize(writer, obj);
        writer.Close();
      }
    }

    public static object XmlDeserializeFromFile(Type type, string path)
    {
      if (type == null)
        throw new ArgumentNullException("type");

      if (string.IsNullOrEmpty(path))
        throw new ArgumentNullException("path");

      XmlSerializer serializer = new XmlSerializer(type);

      // The file is opened read-only and shared for reading, so other readers may keep it open; a
      // missing file throws.
      using (Stream reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        object obj = serializer.Deserialize(reader);
        reader.Close();
        return obj;
      }
    }

    public static BytesConv ConvertBytes(long bytes)
    {
      string[] units = { "Bytes", "KB", "MB", "GB", "TB", "PB" };

      int i = 0;
      double digit = (double) bytes;
      // Division continues only while the value is strictly above 1024, so exactly 1024 stays
      // "1024 Bytes". For example, 1536 becomes 1.5 KB and 3145728 becomes 3 MB (3072 KB, then 3
      // MB). Zero and negative counts stay in Bytes.
      while (digit > 1024)
      {
        digit = digit / 1024;
        i++;
      }

      return new BytesConv { Digit = digit, Unit = units[i] };
    }
    
    public static string BytesProgress(string from, string to)
    {
      try
      {
        // Any exception, such as null, non-numeric or out-of-range text, is caught below and
        // yields an empty string.
        BytesConv f = ConvertBytes(long.Parse(from, CultureInfo.InvariantCulture));
        BytesConv t = ConvertBytes(long.Parse(to, CultureInfo.InvariantCulture));

        // When both sides share a unit it is printed once, as in "1.50 / 3.00 KB" for 1536 and
        // 3072. Otherwise each side gets its own unit, as in "512.00 Bytes / 1.50 KB" for 512 and
        // 1536.
        return (f.Unit == t.Unit)
                 ? string.Format(CultureInfo.InvariantCulture, "{0:0.00} / {1:0.00} {2}", f.Digit, t.Digit, t.Unit)
                 : string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1} / {2:0.00} {3}", f.Digit, f.Unit, t.Digit, t.Unit);
      }
      catch (Exception)
      {
        return "";
      }
    }

    public static string ConvertMemoryToString(string bytes)
    {
      long num;
      // Parsing uses the current culture, and text that does not parse gives an empty string.
      return (long.TryParse(bytes, out num)) ? ConvertMemoryToString(num) : String.Empty;
    }

    public static string ConvertMemoryToString(long bytes)
    {
      BytesConv bConv = ConvertBytes(bytes);
      // For example, 1536 gives "1.50(KB)".
      return string.Format(CultureInfo.InvariantCulture, "{0:0.00}({1})", bConv.Digit, bConv.Unit);
    }

    /// <summary>
    /// Holds the result of ConvertBytes: Digit is the scaled value and Unit is its entry from the
    /// units table.
    /// </summary>
    public class BytesConv
    {
      public double Digit;
      public string Unit;
    }
  }
}
