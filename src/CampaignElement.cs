/*
 * One campaign row. Its string fields start as empty strings so they are never null.
 */
using UnityEngine;

public class CampaignElement {
	public int id = 0;
	public int shopNo = 0;
	public string name = string.Empty;
	public string description = string.Empty;
	public string url = string.Empty;
	public string startDate = string.Empty;
	public string endDate = string.Empty;
	public string startTosAgreeDate = string.Empty;
	public string endTosAgreeDate = string.Empty;
	public string startTutorialCleardDate = string.Empty;
	public string endTutorialCleardDate = string.Empty;
	public string permitLangauges = string.Empty;
	
	public CampaignElement() {
	}

    /// <summary>
    /// Delegates to CommonUtilBase.CheckPermitLocale with the stored language list.
    /// </summary>
    public bool isPermitLocale {
        get {
            return CommonUtilBase.CheckPermitLocale( permitLangauges );
        }
    }
}
