/*
 * Reads a table of attacking-element and defending-element pairs with damage and recovery rates.
 * It hands the base class readers for the key and the record, plus a getter that files each record
 * under its attacking element.
 */
using System.Collections.Generic;
using Avabel;

public class ElementData : DataListAbstract<int, ElementDataElement>
{
    public override bool Create(byte[] bytes)
    {
        return Create(
                  bytes
                , new System.Func<BinaryStreamReader, int>(ReadKey)
                , new System.Func<BinaryStreamReader, ElementDataElement>(ReadElement)
                , new System.Func<ElementDataElement, int>(KeyGet)
                );
    }

    private int KeyGet(ElementDataElement element)
    {
        return element.atk_element_no;
    }

    private int ReadKey(BinaryStreamReader reader)
    {
        return reader.ReadByte();
    }

    private ElementDataElement ReadElement(BinaryStreamReader reader)
    {
        return new ElementDataElement()
        {
            atk_element_no = reader.ReadByte(),
            def_element_no = reader.ReadByte(),
            damage_rate = reader.ReadFloat(),
            recover_rate = reader.ReadFloat(),
        };
    }

    public ElementDataElement find(byte _atk_element_no, byte _def_element_no)
    {
        List<ElementDataElement> list = FindInternal(_atk_element_no);
        // Searches only the records filed under the attacking element and returns the first whose
        // defending element matches, or null.
        return list.Find(item => item.def_element_no == _def_element_no);
    }

    public float get_damage_rate(byte _atk_element_no, byte _def_element_no)
    {
        ElementDataElement elementData = find(_atk_element_no, _def_element_no);
        // When no pair is defined the rate is 1.0; for example, get_damage_rate(2, 5) with no such
        // row returns 1.0.
        return elementData != null ? elementData.damage_rate : 1.0f;
    }
}
