/*
 * Groups weighted emotion effect entries into lists keyed by id, in file order, and picks one
 * entry from a list using a random number supplied by the caller.
 */
using System.Collections.Generic;
using Avabel;

public class EmotionEffectData
{

	public CompactDictionary<int,List<EmotionEffectElement>> m_elements = new CompactDictionary<int, List<EmotionEffectElement>>(); 

    public EmotionEffectData() {
    }

	//create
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

        int count = fdis.readInt();
        for ( int i=0; i < count; ++i) {
            fdis.seekElementAt( i );

            //リストを取得
            List<EmotionEffectElement> listElement;

            int id = fdis.readInt();
            // Records sharing an id are appended to one list, so their order in the file sets
            // their order in the list and thus which entry each range of random keys selects.
            if(m_elements.ContainsKey(id))
            {
                //既存のリストオブジェクトを利用
                listElement = m_elements[id];      
            }
            else
            {
                //リストオブジェクトを新規作成
                listElement = new List<EmotionEffectElement>();
               
                m_elements.Add(id, listElement);
            }

            EmotionEffectElement element = new EmotionEffectElement();
            element.id = id;
            element.effect_id	= fdis.readUtf8Len1();
            element.play_time = fdis.readFloat();
            element.probability = fdis.readFloat();



            //リストに要素を登録
            listElement.Add(element);
		}

		return true;
	}

	//dispose
	public void dispose()
	{
        //辞書を回し、要素を個別に削除する
        foreach (KeyValuePair<int, List<EmotionEffectElement>> pair in m_elements.GetEnumerable() )
        {
            // Each list is emptied before the dictionary is cleared, so a list a caller got
            // earlier through the dictionary is empty afterwards too.
            pair.Value.Clear();
        }

		m_elements.Clear();
	}

    public EmotionEffectElement GetRandomEffect(int id, int random_value)
    {
        //リストが無い場合
        if(!m_elements.ContainsKey(id))
	    {
            return null;
        }

        //必ずランダムエフェクトだから、以下の処理
        List<EmotionEffectElement> listElement = m_elements[id];
        // For non-negative input, keys run from 1 to 1000000, and each entry consumes probability
        // times 10000 of them. With probabilities 30 and 70, a random value of 250000 gives key
        // 250001; the first entry's 300000 takes it below zero, so that entry is chosen. If the
        // weights sum to less than the key, null is returned.
        int random_key = random_value % 1000000 + 1;    //0をRandom_valueで出た場合、エフェクトが始まらないようにいたします
        foreach(EmotionEffectElement element in listElement)
        {
            random_key -= (int)(element.probability * 10000);

            if(random_key <= 0)
            {
                return element;
            }
        }

        return null;
    }
	

}
