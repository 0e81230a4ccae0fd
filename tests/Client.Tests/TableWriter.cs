using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// The tests' own writer of the master-data byte format (big-endian): 3 unused bytes, format
/// version, version major and minor, header size H, element count N, N-1 element sizes as shorts,
/// then the elements, element 0 at H + 4.
/// </summary>
public class TableWriter
{
    readonly List<MemoryStream> rows = new List<MemoryStream>();
    MemoryStream Current { get { return rows[rows.Count - 1]; } }

    public TableWriter Row()
    {
        rows.Add(new MemoryStream());
        return this;
    }

    void Put(params byte[] bytes) { Current.Write(bytes, 0, bytes.Length); }

    public TableWriter Byte(int v) { Put((byte)v); return this; }
    public TableWriter Bool(bool v) { return Byte(v ? 1 : 0); }
    public TableWriter Short(int v) { Put((byte)(v >> 8), (byte)v); return this; }
    public TableWriter Int(int v) { Put((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v); return this; }
    public TableWriter Long(long v) { Int((int)(v >> 32)); return Int((int)v); }
    public TableWriter Float(float v) { return Int(BitConverter.SingleToInt32Bits(v)); }

    public TableWriter Utf8Len1(string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        Byte(b.Length); Put(b); return this;
    }

    /// <summary>A 2-byte length: readUtf8Len2, and BinaryStreamReader's short string.</summary>
    public TableWriter Utf8Len2(string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        Short(b.Length); Put(b); return this;
    }

    public byte[] ToBytes(int major = 1, int minor = 0)
    {
        MemoryStream header = new MemoryStream();
        int n = rows.Count;
        int h = 10 + 2 * Math.Max(n - 1, 0);
        header.Write(new byte[] { 0, 0, 0, 1, (byte)major, (byte)minor }, 0, 6);
        foreach (int v in new[] { h, n }) header.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
        for (int i = 0; i < n - 1; i++) header.Write(new byte[] { (byte)(rows[i].Length >> 8), (byte)rows[i].Length }, 0, 2);
        foreach (MemoryStream row in rows) row.WriteTo(header);
        return header.ToArray();
    }
}

/// <summary>
/// Writes a master-data archive: one zip entry per table, named after its GlobalResources field
/// plus ".bytes"; a name with an extension (a text entry such as "xls_en.txt") is kept as it is.
/// </summary>
public static class Archive
{
    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string Write(string folder, IDictionary<string, byte[]> tables, string fileName = "dat.zip")
    {
        string path = Path.Combine(folder, fileName);
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            foreach (KeyValuePair<string, byte[]> table in tables)
            {
                using (Stream s = zip.CreateEntry(table.Key.Contains(".") ? table.Key : table.Key + ".bytes").Open()) s.Write(table.Value, 0, table.Value.Length);
            }
        }
        return folder;
    }

    /// <summary>
    /// Writes the archive into a new folder and runs the start on it, as the host does, on a
    /// machine set to the language (Japanese unless said); translations, when given, go into that
    /// language's xls text entry.
    /// </summary>
    public static GameSystem Start(IDictionary<string, byte[]> tables, int frames = 5, UnityEngine.SystemLanguage language = UnityEngine.SystemLanguage.Japanese, string translations = null)
    {
        UnityEngine.EngineLoop.Reset();
        UnityEngine.Application.systemLanguage = language;
        if (translations != null)
        {
            tables = new Dictionary<string, byte[]>(tables);
            tables["xls_" + CommonUtilBase.GetLocaleCode(StringTable.GetLanguageType(language)) + ".txt"] = Encoding.UTF8.GetBytes(translations);
        }
        return Host.Start(Write(NewFolder(), tables), frames);
    }

    /// <summary>Runs the action on a machine set to the culture (its dates, calendar and numbers), then sets it back.</summary>
    public static void InCulture(string name, Action action)
    {
        System.Globalization.CultureInfo was = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(name);
        try { action(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = was; }
    }
}
