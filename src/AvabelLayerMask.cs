/// <summary>
/// The layer numbers the client puts its objects on.
/// </summary>
public class AvabelLayerMask
{
    public static readonly AvabelLayerMask inst = new AvabelLayerMask();

    /// <summary>
    /// The UI layer (Unity's built-in layer 5).
    /// </summary>
    public readonly int UI = 5;
}
