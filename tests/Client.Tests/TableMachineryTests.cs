/*
 * Exercises the table-reading layer on bytes made by TableWriter: MasterData subclasses that parse
 * on first lookup, the big-endian FileDataInputStream, and the key-indexed DataDicAbstract and
 * DataListAbstract. The small subclasses here count their parses or decodes, so tests can show
 * when that work happens and that it happens once. Versions read back as major times 100 plus
 * minor, so ToBytes(2, 5) gives 205.
 */
using System.Collections.Generic;
using System.Linq;
using Avabel;
using Xunit;

public class TableMachineryTests
{
    class Pair { public int id; public string name; }

    class PairTable : MasterData<Pair>
    {
        public int parses;
        public short version;
        public Pair[] All { get { return elements; } }
        public Pair Get(int id) { return Find(p => p.id == id); }
        /// <summary>
        /// FindList hands its result to a callback instead of returning it, so the lambda captures
        /// the list.
        /// </summary>
        public List<Pair> Named(string name) { List<Pair> r = null; FindList(l => r = l, p => p.name == name); return r; }
        /// <summary>
        /// Gets the header's version and element count. seekElementAt jumps to each row's start, so
        /// the trailing 0xEE byte that Pairs appends is never read and does not shift the next row.
        /// </summary>
        protected override void Create(FileDataInputStream dis, short version, int element_count)
        {
            parses++;
            this.version = version;
            Pair[] result = new Pair[element_count];
            for (int i = 0; i < element_count; i++)
            {
                dis.seekElementAt(i);
                result[i] = new Pair { id = dis.readInt(), name = dis.readUtf8Len1() };
            }
            elements = result;
        }
    }

    class PairDictionary : MasterDataDictionary<int, string>
    {
        public string Get(int id) { return FindInternal(id); }
        protected override void Create(FileDataInputStream dis, short version, int element_count)
        {
            var dic = new CompactDictionary<int, string>();
            for (int i = 0; i < element_count; i++)
            {
                dis.seekElementAt(i);
                dic[dis.readInt()] = dis.readUtf8Len1();
            }
            elements = dic;
        }
    }

    static byte[] Pairs(params (int id, string name)[] rows)
    {
        TableWriter w = new TableWriter();
        // The extra byte per row only works if rows are located by their recorded sizes, not read
        // back to back.
        foreach (var row in rows) w.Row().Int(row.id).Utf8Len1(row.name).Byte(0xEE);
        return w.ToBytes(2, 5);
    }

    [Fact]
    public void MasterDataParsesOnFirstReadThenDropsBytes()
    {
        PairTable table = new PairTable();
        Assert.Null(table.All);
        // Assigning bytes does not parse; the first Get does, and later lookups reuse that result,
        // so parses stays 1.
        table.bytes = Pairs((1, "a"), (2, "b"), (3, "a"));
        Assert.Equal(0, table.parses);
        Assert.Equal("b", table.Get(2).name);
        Assert.Null(table.Get(9));
        Assert.Equal(new[] { 1, 3 }, table.Named("a").Select(p => p.id));
        Assert.Equal(1, table.parses);
        Assert.Equal(205, table.version);
        // Dispose drops the parsed rows and nothing parses again, so All is null and parses stays
        // 1.
        table.Dispose();
        Assert.Null(table.All);
        Assert.Equal(1, table.parses);
    }

    [Fact]
    public void MasterDataDictionaryFindsByKey()
    {
        PairDictionary table = new PairDictionary();
        table.bytes = Pairs((5, "five"), (6, "six"));
        Assert.Equal("six", table.Get(6));
        Assert.Null(table.Get(7));
        table.Dispose();
        // After Dispose a lookup throws instead of reparsing.
        Assert.Throws<System.NullReferenceException>(() => table.Get(6));
    }

    [Fact]
    public void FileDataInputStreamReadsEveryColumnKind()
    {
        // Row 1 holds numbers as text. The padded " 42 " and "2.5" parse, while the empty string
        // and "x" fall back to the given default.
        byte[] bytes = new TableWriter()
            .Row().Byte(200).Bool(true).Short(-2).Int(-3).Long(1L << 40).Float(1.5f).Utf8Len1("名前").Utf8Len2("long").Short(7).Byte(9)
            .Row().Utf8Len1(" 42 ").Utf8Len1("").Utf8Len1("2.5").Utf8Len1("x").Int(1)
            .ToBytes(1, 3);
        FileDataInputStream dis = new FileDataInputStream(new ByteArrayInputStream(bytes, bytes.Length));
        short version;
        dis.readHeader(out version);
        // ToBytes(1, 3) gives version 103, and the int read next is the element count, 2.
        Assert.Equal(103, version);
        Assert.Equal(2, dis.readInt());
        dis.seekElementAt(1);
        Assert.Equal(42, dis.readUtf8Len1AsInt(-1));
        Assert.Equal(-1, dis.readUtf8Len1AsInt(-1));
        Assert.Equal(2.5f, dis.readUtf8Len1AsFloat(0));
        Assert.Equal(0.5f, dis.readUtf8Len1AsFloat(0.5f));
        // available counts bytes left in the current row: after the four text columns of row 1,
        // only its int (4 bytes) remains.
        Assert.Equal(4, dis.available());
        dis.seekElementAt(0);
        // 200 comes back as 200, so bytes read unsigned, while the short -2 keeps its sign.
        Assert.Equal(200, dis.readByteAsInt());
        Assert.True(dis.readByteAsBool());
        Assert.Equal(-2, dis.readShortAsInt());
        Assert.Equal(-3, dis.readInt());
        Assert.Equal(1L << 40, dis.readLongLong());
        Assert.Equal(1.5f, dis.readFloat());
        Assert.Equal("名前", dis.readUtf8Len1());
        Assert.Equal("long", dis.readUtf8Len2());
        // Three bytes remain, the short 7 and byte 9 closing row 0, so the count stops at the
        // row's end and not at the stream's.
        Assert.Equal(3, dis.available());
        Assert.Equal(7, dis.readShort());
        Assert.Equal(9, dis.readByte());
        Assert.Equal(0, dis.available());
    }

    class NameDic : DataDicAbstract<int, string>
    {
        public int decodes;
        public NameDic(byte[] bytes) { Create(bytes); }
        public override bool Create(byte[] bytes)
        {
            // The value reader starts at the row's beginning, so it skips the int key before
            // reading the two-byte-length string; decodes counts each value decoded.
            return Create(bytes, r => r.ReadInt(), r => { decodes++; r.ReadInt(); return r.ReadShortString(); }, v => v.Length);
        }
        public string Get(int key) { return FindInternal(key); }
        public string First(System.Predicate<string> p) { return FindInternal(p); }
        public List<string> All(System.Predicate<string> p) { return FindAllInternal(p); }
        public List<string> AllByKey(int key) { return FindAllInternal(key); }
    }

    class NameList : DataListAbstract<int, string>
    {
        public NameList(byte[] bytes) : base(bytes, r => r.ReadInt(), r => { r.ReadInt(); return r.ReadShortString(); }, null) { }
        public override bool Create(byte[] bytes) { return false; }
        public List<string> Get(int key) { return FindInternal(key); }
    }

    static byte[] Keyed(params (int key, string name)[] rows)
    {
        TableWriter w = new TableWriter();
        foreach (var row in rows) w.Row().Int(row.key).Utf8Len2(row.name);
        return w.ToBytes(3, 1);
    }

    [Fact]
    public void DataDicDecodesLazilyAndKeepsTheLastRowOfAKey()
    {
        NameDic dic = new NameDic(Keyed((1, "one"), (2, "two"), (1, "uno"), (3, "three")));
        Assert.Equal(4, dic.elementCount);
        // elementCount includes the repeated key, and formatVersion is the fixed header byte that
        // TableWriter writes as 1.
        Assert.Equal(301, dic.version);
        Assert.Equal(1, dic.formatVersion);
        // Nothing is decoded at construction. The first Get(1) decodes one value, and the repeat
        // reuses it.
        Assert.Equal(0, dic.decodes);
        // Key 1 appears twice and the later row, uno, wins.
        Assert.Equal("uno", dic.Get(1));
        Assert.Equal("uno", dic.Get(1));
        Assert.Equal(1, dic.decodes);
        Assert.Null(dic.Get(9));
        Assert.Equal("three", dic.First(s => s.StartsWith("th")));
        Assert.Equal(new[] { "two", "three" }, dic.All(s => s.StartsWith("t")).OrderByDescending(s => s.Length == 3));
        Assert.Equal(new[] { "two", "uno" }, dic.AllByKey(3).OrderBy(s => s));
        Assert.Empty(dic.All(null));
        // keys holds each distinct key once: three keys for four rows.
        Assert.Equal(new[] { 1, 2, 3 }, dic.keys.OrderBy(k => k));
        Assert.Equal(3, dic.GetEnumerable().Count());
        // A null byte array makes Create return false.
        Assert.False(new NameDic(null).Create(null));
    }

    [Fact]
    public void DataListGathersRowsOfAKeyInFileOrder()
    {
        NameList list = new NameList(Keyed((1, "a"), (2, "b"), (1, "c")));
        Assert.Equal(new[] { "a", "c" }, list.Get(1));
        // Repeated lookups of a key return the same list instance.
        Assert.Same(list.Get(1), list.Get(1));
        // An absent key yields an empty list, not null.
        Assert.Empty(list.Get(5));
        Assert.Equal(new[] { 1, 2 }, list.GetEnumerable().Select(kv => kv.Key).OrderBy(k => k));
    }
}
