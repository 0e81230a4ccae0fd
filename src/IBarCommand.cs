// BarListManager用。バーがクリックされた時に実行するコマンド
public interface IBarCommand
{
	/// <summary>
	/// Receives the clicked bar, so the command need not keep its own reference.
	/// </summary>
	void Execute(BarBase bar);
}
