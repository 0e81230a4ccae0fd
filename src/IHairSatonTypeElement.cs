/// <summary>
/// A hair salon option (hair type, hair colour, face or skin colour) and what it costs to unlock.
/// </summary>
public interface IHairSatonTypeElement
{
    int ID { get; }
    int ClearQuest { get; }
    int ItemNo { get; }
    int ItemCount { get; }
    int Price { get; }
}
