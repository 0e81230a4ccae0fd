/// <summary>
/// One named constant with exactly three string values and, by default, an empty name.
/// </summary>
public class ConstElement
{
    public ConstElement()
    {
        this.const_name = string.Empty;
        this.value = new string[3];
    }

    public string const_name;
    public string[] value;
}
