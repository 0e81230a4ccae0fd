/*
 * Loads the effect table, mapping each effect id to its prefab path and, depending on file
 * version, a low-detail path and flags for PvP, system and preload use. Lookups scan the array in
 * file order and return the first match. The list getters filter on those flags. The after-load
 * list is built once and cached until dispose, which create also calls, so a reload rebuilds it.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using Avabel;

public class EffectData {
    
   	public int element_count;
	public EffectElement[] elements;

    /// <summary>
    /// Cache for GetAfterLoadElements; null means it has not been built yet.
    /// </summary>
    List<EffectElement> m_after_load_elements;

    public EffectData()
    {
        this.element_count = 0;
        this.elements = null;
    }

	public bool create(byte[] bytes, int size) {
		ByteArrayInputStream bais = new ByteArrayInputStream(bytes, size);
		if (bais == null)
			return false;
		bool ret_create = this.create(bais);
		bais = null;
		return ret_create;
	}
	public bool create(InputStream ist) {
		this.dispose();
		FileDataInputStream fdis = new FileDataInputStream(ist);
        short version;
        fdis.readHeader(out version);
										
										//	element_count
										this.element_count = fdis.readInt();
										// With no records, elements stays null, and the list
										// getters below read elements.Length, so they need a table
										// that holds at least one effect.
										if ( this.element_count > 0 ) {
											this.elements = new EffectElement[this.element_count];
										}
										for ( int i=0; i < this.element_count; ++i) {
											fdis.seekElementAt( i );
											
											EffectElement s = this.elements[i] = new EffectElement();
											s.effect_id		= fdis.readUtf8Len1();
											
											string assetpath =  fdis.readUtf8Len1();
											string prefab_path = fdis.readUtf8Len1();
											// The two parts are joined around
											// GameConstants.RESOURCE_PATH_PREFAB, giving asset
											// path, then that constant, then prefab path.
											s.effect_path   = assetpath + GameConstants.RESOURCE_PATH_PREFAB + prefab_path;
											
											// Each later version adds fields at the end of the
											// record. Older files stop earlier and leave the
											// EffectElement defaults, so necessary_pvp and
											// is_sys_effect stay false and is_load_first stays
											// true.
											if(version >= 1){
												s.necessary_pvp = (fdis.readByte() == 1);
											}

											if(version >= 2){

												assetpath =  fdis.readUtf8Len1();
                                                prefab_path = fdis.readUtf8Len1();

												// A low-detail path is kept only when both parts are
												// present; otherwise it is empty instead of a
												// half-built path made of just the constant.
												if (assetpath != string.Empty && prefab_path != string.Empty) {
													s.low_effect_path   = assetpath + GameConstants.RESOURCE_PATH_PREFAB + prefab_path;
												} else {
													s.low_effect_path = string.Empty;
												}
                                            }

                                            if (version >= 3)
                                            {
                                                s.is_sys_effect = (fdis.readByte() == 1);
                                            }

                                            if (version >= 4)
                                            {
                                                s.is_load_first = (fdis.readByte() == 1);
                                            }
										}

		return true;
	}

    public void dispose() {
		if (this.elements != null) {
			for ( int i=0; i < this.element_count; ++i) {
                if (elements[i] != null)
                {
                    elements[i] = null;
                }
			}
			this.elements = null;
			this.element_count = 0;
		}
        this.m_after_load_elements = null;
	}

	public EffectElement find(string effect_id) {
		// An empty id returns null without scanning.
		if ( effect_id == string.Empty )
			return null;
		for ( int i=0; i < this.element_count; ++i) {
			if ( elements[i].effect_id == effect_id ) {
				return ( elements[i] );		
			}
		}
		return null;
	}

    public int findIndex(string effect_id)
    {
        if (effect_id == string.Empty)
            return -1;

        for (int i = 0; i < element_count; ++i)
        {
            if (elements[i].effect_id == effect_id)
            {
                return i;
            }
        }

        return -1;
    }

    public EffectElement findElement(int index)
    {
        // -1, the not-found result of findIndex, maps to null so the two can be chained; other
        // indexes are used directly.
        if (index == -1)
            return null;

        return elements[index];
    }

    public List<EffectElement> GetNecessaryPvPEffects()
    {
        List<EffectElement> list = new List<EffectElement>();
        for (int i = 0; i < this.elements.Length; i++)
        {
            if (this.elements[i].necessary_pvp)
            {
                list.Add(this.elements[i]);
            }
        }
        return list;
    }

    //システムエフェクトリストを取得
    public List<EffectElement> GetSystemEffects()
    {
        List<EffectElement> list = new List<EffectElement>();

        for (int i = 0; i < this.elements.Length; i++)
        {
            if (this.elements[i].is_sys_effect)
            {
                list.Add(this.elements[i]);
            }
        }
        return list;
    }

    //プリロードするエフェクトリストを取得
    public List<EffectElement> GetFirstLoadElements()
    {
        List<EffectElement> list = new List<EffectElement>();

        for (int i = 0, range = this.elements.Length; i < range; i++)
        {
            if (this.elements[i].is_load_first)
            {
                list.Add(this.elements[i]);
            }
        }

        return list;
    }
    
    //遅延ロードするエフェクトリストを取得
    public List<EffectElement> GetAfterLoadElements()
    {
        // Returns the same list instance on every call after the first, so changes a caller makes
        // to it show up in later calls.
        if (this.m_after_load_elements != null)
        {
            return this.m_after_load_elements;
        }
        List<EffectElement> list = new List<EffectElement>();

        for (int i = 0, range = this.elements.Length; i < range; i++)
        {
            // An effect is loaded later when it is a system effect that is not marked for preload.
            if (this.elements[i].is_sys_effect && !this.elements[i].is_load_first)
            {
                list.Add(this.elements[i]);
            }
        }
        this.m_after_load_elements = list;
        return list;
    }
}
