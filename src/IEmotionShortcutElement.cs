/// <summary>
/// A shortcut slot that can hold an emotion.
/// </summary>
public interface IEmotionShortcutElement
{
    int emoId { get; }
}
