/// <summary>
/// One symbol row. symbolType holds a SymbolType value stored as a byte, and AvatarSymbolData
/// compares it after casting the enum to byte.
/// </summary>
public class AvatarSymbolElement {
	public enum SymbolType {
		SiteSym = 0,
		SexSym = 1,
		SexLetter = 2,
		JobSym = 3,
		JobLetter = 4,
		WepSym = 5,
	}
	public byte symbolType;
	public int partsIdInSymbolType;
	public string partsSymbol;

	public AvatarSymbolElement() {
	}
}
