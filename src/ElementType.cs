/// <summary>
/// Elements of items and monsters. The ones digit is the element group, so value % 10 gives the
/// group of any tier.
/// </summary>
public enum ElementType : byte
{
    Unattributed1 = 0,
    Fire1 = 1,
    Water1 = 2,
    Wind1 = 3,
    Earth1 = 4,
    Light1 = 5,
    Dark1 = 6,
}
