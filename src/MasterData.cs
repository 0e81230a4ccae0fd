/*
 * Base classes for master tables that keep raw bytes and parse them only on first use. Setting
 * bytes stores the data. The first read of elements while nothing is parsed runs Create(), which
 * reads the header and count, hands the stream to the subclass's Create overload, then drops the
 * bytes. MasterData keeps rows in an array searched by predicate, and MasterDataDictionary keeps
 * them in a keyed dictionary. Dispose clears both rows and bytes, so nothing is parsed again until
 * bytes is set anew.
 */
using System;
using System.Collections.Generic;

public abstract class MasterData<T>
{
	T[] m_elements;
	protected T[] elements
	{
		get
		{
			if( m_elements == null ) Create();
			return m_elements;
		}
		set
		{
			m_elements = value;
		}
	}

	byte[] m_bytes;
	public byte[] bytes
	{
		set
		{
			m_bytes = value;
		}
	}


	protected void Create()
	{
		if( m_bytes == null ) return;

		ByteArrayInputStream bis = new ByteArrayInputStream( m_bytes, m_bytes.Length );
		if( bis == null ) return;
		FileDataInputStream dis = new FileDataInputStream( bis );
		short version;
		dis.readHeader( out version );
		int element_count = dis.readInt();
		
		Create(dis, version, element_count);

		bis = null;
		dis = null;
		// Dropping the bytes makes the parse run once; if the subclass leaves elements null, later
		// reads get null without parsing again.
		m_bytes = null;
	}

	protected abstract void Create(FileDataInputStream dis, short version, int element_count);

	public virtual void Dispose()
	{
		m_elements = null;
		m_bytes = null;
	}


	protected delegate void ReadExec(T element, FileDataInputStream dis);
	protected virtual ReadExec GetVersionReadExec(short version)
	{
		return ( T element, FileDataInputStream dis ) => { return; }; ;
	}

	protected T Find(Predicate<T> match)
	{
		T[] array = elements;
		if( null != array )
		{
			for( int index = 0; index < array.Length; ++index )
			{
				if( match(array[index]) ) return array[index];
			}
		}

		return default(T);
	}

	/// <summary>
	/// Calls dst only for the first match, and not at all when nothing matches or no rows exist.
	/// </summary>
	protected void Find( Action<T> dst, Predicate<T> match ) {
		T[] array = elements;
		if( null != array ) {
			for( int index = 0 ; index < array.Length; ++index ) {
				if( match( array[index] )) {
					dst( array[index] );
					break;
				}
			}
		}
	}

    /// <summary>
    /// dst always receives a list, in table order, which is empty when nothing matches.
    /// </summary>
    protected void FindList(Action<List<T>> dst, Predicate<T> match)
    {
        T[] array = elements;
        List<T> result = new List<T>();
        for (int i = 0; i < array.Length; ++i)
        {
            if (match(array[i]))
            {
                result.Add(array[i]);
            }
        }
        dst(result);
    }
}



/**
 * DataMasterの生成時にエクスプロージョンするものを確保する領域設定
 */
public abstract class MasterDataDictionary<T1, T2>
{

	CompactDictionary<T1, T2> m_elements;
	protected CompactDictionary<T1, T2> elements
	{
		get
		{
			if ( m_elements == null ) Create();
			return m_elements;
		}
		set
		{
			m_elements = value;
		}
	}

	byte[] m_bytes;
	public byte[] bytes
	{
		set
		{
			m_bytes = value;
		}
	}


	protected void Create()
	{
		if ( m_bytes == null ) return;

		ByteArrayInputStream bis = new ByteArrayInputStream( m_bytes, m_bytes.Length );
		if ( bis == null ) return;
		FileDataInputStream dis = new FileDataInputStream( bis );
		short version;
		dis.readHeader( out version );
		int element_count = dis.readInt();
		
		Create( dis, version, element_count );

		bis = null;
		dis = null;
		m_bytes = null;
	}

	protected abstract void Create( FileDataInputStream dis, short version, int element_count );

	public virtual void Dispose()
	{
		if(m_elements != null) m_elements.Clear();
		m_elements = null;
		m_bytes = null;
	}

	protected T2 FindInternal( T1 key )
	{
		T2 result = default(T2);
		elements.TryGetValue(key, out result);
		return result;
	}
}
