/// <summary>
/// Caches whether the stored language passes CommonUtilBase.CheckPermitLocale: the first read of
/// IsPermitLanguage runs the check, and later reads reuse the answer until Reset clears it.
/// </summary>
public class PermitLanguage
{
	string	permitLanguage;
	bool	isCheckedPermitLanguage;
	bool	isPermitLanguage;

	public PermitLanguage ( string language ) {
		permitLanguage = language;
		isCheckedPermitLanguage = false;
		isPermitLanguage = false;
	}
	
	public bool IsPermitLanguage {
		get {
			if ( isCheckedPermitLanguage ) {
				return isPermitLanguage;
			}
			isPermitLanguage = CommonUtilBase.CheckPermitLocale ( permitLanguage );
			isCheckedPermitLanguage = true;
			return isPermitLanguage;
		}
	}
	
	public void Reset() {
		isCheckedPermitLanguage = false;
		isPermitLanguage = false;
	}
}
