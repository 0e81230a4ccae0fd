/*
 * Loads per-style level thresholds and resolves a style's current experience to its level row. In
 * the same pass that reads the rows, Create records in StyleMaxLvExp the largest need_exp seen for
 * each style number, and that value marks the top level. __findIndex walks the rows expecting them
 * grouped by style with need_exp rising, and both find overloads go through it. The four-argument
 * overload also reports progress within the level. Dispose clears the map after the base cleanup.
 */
using UnityEngine;

public class GuildStyleLevelData : MasterData<GuildStyleLevelElement>
{
    /// <summary>
    /// Maps each style number to the highest need_exp among its rows, which identifies the maximum
    /// level.
    /// </summary>
    private CompactDictionary<int, int> StyleMaxLvExp;

    public GuildStyleLevelData()
    {
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var array = this.elements = new GuildStyleLevelElement[element_count];
        StyleMaxLvExp = new CompactDictionary<int, int>();

        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            var element = array[i] = new GuildStyleLevelElement();
            element.style_no = dis.readInt();
            element.style_lv = dis.readInt();
            element.need_exp = dis.readInt();
            element.effect_bonus1 = dis.readFloat();
            element.effect_bonus2 = dis.readFloat();

            // Keeps a running maximum, e.g. rows of style 2 needing 0, 100 and 250 leave 250 under
            // key 2.
            if (StyleMaxLvExp.ContainsKey(element.style_no))
            {
                StyleMaxLvExp[element.style_no] = Mathf.Max(StyleMaxLvExp[element.style_no], element.need_exp);
            }
            else
            {
                StyleMaxLvExp.Add(element.style_no, element.need_exp);
            }
        }
    }

    public override void Dispose()
    {
        base.Dispose();

        if (StyleMaxLvExp != null)
        {
            StyleMaxLvExp.Clear();
            StyleMaxLvExp = null;
        }
    }

    /// <summary>
    /// Returns the level row reached with the given experience. It returns null for a non-positive
    /// style, an unloaded table or a style with no rows.
    /// </summary>
    public GuildStyleLevelElement find(int _style_no, int _current_exp)
    {
        if (_style_no <= 0)
        {
            return null;
        }

        GuildStyleLevelElement[] array = this.elements;
        if (array == null)
        {
            return null;
        }

        int index;
        index = __findIndex(_style_no, _current_exp);

        if (index >= 0)
        {
            return array[index];
        }

        return null;
    }

    /// <summary>
    /// _restExp is the experience gained inside the current level and _nextExp is the span to the
    /// next level, and both are -1 at the maximum level or when no row is found. Example: with rows
    /// at 0, 100 and 250, an experience of 180 gives the row at 100, with _restExp 80 and _nextExp
    /// 150.
    /// </summary>
    public GuildStyleLevelElement find(int _style_no, int _current_exp, out int _restExp, out int _nextExp)
    {
        _restExp = -1;
        _nextExp = -1;

        if (_style_no <= 0)
        {
            return null;
        }

        GuildStyleLevelElement[] array = this.elements;
        if (array == null)
        {
            return null;
        }

        int _maxStyle = 0;
        StyleMaxLvExp.TryGetValue(_style_no, out _maxStyle);
        int index = __findIndex(_style_no, _current_exp);

        if (index >= 0)
        {
            // A row whose need_exp is 0 counts as the first level. Unless it is also the style's
            // maximum, its next span is taken from the following row.
            if (array[index].need_exp > 0 || array[index].need_exp == _maxStyle)
            {
                if (array[index].need_exp == _maxStyle) // max
                {
                    _nextExp = -1;
                    _restExp = -1;
                }
                else
                {
                    // Reads the following row as the next level. This holds when rows are grouped
                    // by style and the current row is not the style's maximum.
                    _nextExp = array[index + 1].need_exp - array[index].need_exp;
                    _restExp = _current_exp - array[index].need_exp;
                }
            }
            else
            {
                // A first-level row with need_exp 0 measures progress from zero, e.g. 40
                // experience against a next row at 100 gives _restExp 40 and _nextExp 100.
                _restExp = _current_exp;
                _nextExp = array[index + 1].need_exp;
            }

            return array[index];
        }

        return null;
    }

    /// <summary>
    /// Returns the index of the style's highest row whose need_exp does not exceed the experience,
    /// or -1 when the style has no rows. When even the style's first row needs more than the
    /// experience, that first row is returned.
    /// </summary>
    private int __findIndex(int _style_no, int _current_exp)
    {
        if (_style_no <= 0)
        {
            return -1;
        }

        GuildStyleLevelElement[] array = this.elements;
        if (array == null)
        {
            return -1;
        }

        int _maxStyle = 0;
        StyleMaxLvExp.TryGetValue(_style_no, out _maxStyle);

        for (int i = 0, imax = array.Length; i < imax; i++)
        {
            if (array[i].style_no == _style_no)
            {
                if (array[i].need_exp > _current_exp)
                {
                    // Steps back only when the previous row belongs to the same style, otherwise
                    // the style's first row is kept even though its threshold is not reached.
                    if (i > 0 && array[i].style_no == array[i - 1].style_no)
                    {
                        i--;
                    }

                    return i;
                }
                else if (array[i].need_exp == _maxStyle && _current_exp >= _maxStyle) // max
                {
                    return i;
                }
            }
        }

        return -1;
    }
}
