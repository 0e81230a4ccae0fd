/*
 * Converts between packed numeric avatar part ids, resource paths and model names. A part id
 * stores several small decimal fields (serial number, sex, job or weapon, body site, colour
 * variant), each at a fixed power of ten. The symbol tables filled by `SetSymbolData` turn the
 * sex, job and weapon fields into text. `SetSymbolData` must therefore run before any conversion.
 * `PartIdToPath` and `PartIdToName` decode an id and format it per body site. `PartIdFromName`
 * parses a model name back into an id, and the hair and face helpers look up a resource id in
 * `GlobalResources` and return its path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アバター表示用共通ユーティリティ
/// </summary>
public class AvatarDisplayUtil{

    /// <summary>アバター表示用</summary>
	// 頭01,顔02,上半身03,下半身04
	public const long kSexCoefficient = 100000L;
	/// <summary>
	/// Decimal layout of an id: digits 1–5 serial, digit 6 sex, digits 7–8 job or weapon, digits
	/// 9–10 site, digit 11 colour. For example, 10302100012 is colour 1, site 3, job 2, sex 1 and
	/// serial 12.
	/// </summary>
	public const long kJobCoefficient = 1000000L;
	/// <summary>
	/// Equal to `kJobCoefficient`, so job and weapon share the same two digits; a part uses one or
	/// the other depending on its site.
	/// </summary>
	public const long kWepCoefficient = 1000000L;
	public const long kSiteCoefficient = 100000000L;
	public const long kColCoefficient = 10000000000L;
	public const long kLowQualityCoefficient = 100000000000L;
	/// <summary>
	/// Each divisor is the width of its field after dividing by the coefficient: 10 gives one digit
	/// and 100 gives two.
	/// </summary>
	public const long kSubDivisor = 100000L;
	public const long kSexDivisor = 10L;
	public const long kJobDivisor = 100L;
	public const long kWepDivisor = 100L;
	public const long kSiteDivisor = 100L;
	public const long kColDivisor = 10L;

	/// <summary>
	/// Symbol tables indexed directly by the decoded field value, so sex field 1 selects
	/// `m_SexSymS[1]`.
	/// </summary>
	private static string[] m_SexSymS;
	private static string[] m_JobSymS;
	private static string[] m_WepSymS;
    private static string[] m_SiteSymS = null;

	/// <summary>
	/// Each table is filled only while it is still null, so later calls never replace a table that
	/// is already set.
	/// </summary>
	public static void	SetSymbolData( AvatarSymbolData avatarSymbolData ) {
        if (m_SiteSymS == null) {
            m_SiteSymS = avatarSymbolData.getSiteSymS();
        }
        if( m_SexSymS == null )
        {
            m_SexSymS = avatarSymbolData.getSexSymS();
        }
        if( m_JobSymS == null )
        {
            m_JobSymS = avatarSymbolData.getJobSymS();		// 転職先有効になったので、タイトル画面で取ったらダメ
        }
        if( m_WepSymS == null )
        {
            m_WepSymS = avatarSymbolData.getWepSymS();
        }
	}

	// データidから部位rezパスを取得
	public static string PartIdToPath(long id) {
		// Extracts each field by dividing by its coefficient and taking the remainder by its
		// width; with 10302100012 this gives sub 12, sex 1, job 2, wep 2, site 3 and col 1.
		int subDiv = (int)( ( id % kSubDivisor ) / 1 );			// 通し番号
		int sexDiv = (int)( ( id / kSexCoefficient % kSexDivisor ) / 1 );
		int jobDiv = (int)( ( id / kJobCoefficient % kJobDivisor ) / 1 );
		int wepDiv = (int)( ( id / kWepCoefficient % kWepDivisor ) / 1 );
        int siteDiv = (int)((id / kSiteCoefficient % kSiteDivisor) / 1);
        int colDiv = (int)( ( id / kColCoefficient % kColDivisor ) / 1 );
		string colSym = string.Empty;
		// Colour 0 means no suffix; 1 becomes "_a", 2 becomes "_b", and so on up to 9 as "_i".
		if( colDiv > 0 )
		{
			char colCode = (char)( (int)'a' + ( colDiv - 1 ) );
			colSym += "_" + colCode;
		}
		string ret;
        // The site field picks the path template; only sites 3 and 4 use the job symbol, only site
        // 5 uses the weapon symbol, and sites 8, 9 and 13 use neither sex nor job.
        switch (siteDiv) {
            case 1: // 顔
                ret = string.Format("avatar/{0}/{0}_{1:000}_face/Prefabs/{0}_{1:000}_face", m_SexSymS[sexDiv], subDiv);
                break;
            case 2: // 髪
                ret = string.Format("avatar/{0}/{0}_{1:000}_hair/Prefabs/{0}_{1:000}_hair", m_SexSymS[sexDiv], subDiv);

                break;
            case 3: // 上半身（トップス）
                // Tracing 10302100012 with sex symbol S and job symbol J gives
                // "avatar/S/S_J_0012_a/Prefabs/S_tp_J_0012_tops_a".
                ret = string.Format("avatar/{0}/{0}_{1}_{2:0000}" + colSym + "/Prefabs/{0}_tp_{1}_{2:0000}_tops" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
                break;
            case 4: // 下半身（ボトムス）
                ret = string.Format("avatar/{0}/{0}_{1}_{2:0000}" + colSym + "/Prefabs/{0}_bt_{1}_{2:0000}_bottoms" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
                break;
            case 5: // 武器
                ret = string.Format("avatar/weapon/{0}_{1:0000}" + colSym + "/Prefabs/{0}_{1:0000}" + colSym, m_WepSymS[wepDiv], subDiv);
                break;
            case 6: // 帽子
                ret = string.Format("avatar/{0}/{0}_cp_{1:0000}_cap1" + colSym + "/Prefabs/{0}_cp_{1:0000}_cap1" + colSym, m_SexSymS[sexDiv], subDiv);
                break;
            case 7: // 帽子
                ret = string.Format("avatar/{0}/{0}_cp_{1:0000}_cap2" + colSym + "/Prefabs/{0}_cp_{1:0000}_cap2" + colSym, m_SexSymS[sexDiv], subDiv);
                break;
            case 8: // 帽子
                ret = string.Format("avatar/c/c_cp_{0:0000}_cap" + colSym + "/Prefabs/c_cp_{0:0000}_cap" + colSym, subDiv);
                break;
            case 9: // アクセサリー
                ret = string.Format("avatar/c/c_ac_{0:0000}_acc" + colSym + "/Prefabs/c_ac_{0:0000}_acc" + colSym, subDiv);
                break;
            case 10: // 踝
                ret = string.Format("avatar/{0}/{0}_cm_{1:0000}" + colSym + "/Prefabs/{0}_m1_cm_{1:0000}_ctb" + colSym, m_SexSymS[sexDiv], subDiv);
                break;
            case 11: // 膝上足首間
                ret = string.Format("avatar/{0}/{0}_cm_{1:0000}" + colSym + "/Prefabs/{0}_m2_cm_{1:0000}_ct" + colSym, m_SexSymS[sexDiv], subDiv);
                break;
            case 12: // 膝下
                ret = string.Format("avatar/{0}/{0}_cm_{1:0000}" + colSym + "/Prefabs/{0}_m3_cm_{1:0000}_tb" + colSym, m_SexSymS[sexDiv], subDiv);
                break;
            case 13: // 肌タトゥー
                ret = string.Format("avatar/c/c_ac_{0:0000}_skin" + colSym + "/Prefabs/c_ac_{0:0000}_skin" + colSym, subDiv);
                break;
            default:
                // A site outside 1–13, including 0 for any id below 100000000, yields null.
                ret = null;
                break;
        }
		return ret;
	}


	// データidからモデル名を取得　現状カード用
	public static string PartIdToName(long id) {
		// Uses the same field decoding as `PartIdToPath`; the result is usually the last path
		// segment, except for sites 10–12, where the name also includes the job symbol.
		int subDiv = (int)( ( id % kSubDivisor ) / 1 );			// 通し番号
		int sexDiv = (int)( ( id / kSexCoefficient % kSexDivisor ) / 1 );
		int jobDiv = (int)( ( id / kJobCoefficient % kJobDivisor ) / 1 );
		int wepDiv = (int)( ( id / kWepCoefficient % kWepDivisor ) / 1 );
        int siteDiv = (int)((id / kSiteCoefficient % kSiteDivisor) / 1);
        int colDiv = (int)( ( id / kColCoefficient % kColDivisor ) / 1 );
		string colSym = string.Empty;
		if( colDiv > 0 )
		{
			char colCode = (char)( ( 'a' ) + ( colDiv - 1 ) );
			colSym += "_" + colCode;
		}
        switch (siteDiv) {
            case 1: // 顔
                return string.Format("{0}_{1:000}_face", m_SexSymS[sexDiv], subDiv);
            case 2: // 髪
                return string.Format("{0}_{1:000}_hair", m_SexSymS[sexDiv], subDiv);
            case 3: // 上半身（トップス）
                return string.Format("{0}_tp_{1}_{2:0000}_tops" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
            case 4: // 下半身（ボトムス）
                return string.Format("{0}_bt_{1}_{2:0000}_bottoms" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
            case 5: // 武器
                return string.Format("{0}_{1:0000}" + colSym, m_WepSymS[wepDiv], subDiv);
            case 6: // 帽子
                return string.Format("{0}_cp_{1:0000}_cap1" + colSym, m_SexSymS[sexDiv], subDiv);
            case 7: // 帽子
                return string.Format("{0}_cp_{1:0000}_cap2" + colSym, m_SexSymS[sexDiv], subDiv);
            case 8: // 帽子
                return string.Format("c_cp_{0:0000}_cap" + colSym, subDiv);
            case 9: // アクセサリー
                return string.Format("c_ac_{0:0000}_acc" + colSym, subDiv);
            case 10: // 踝
                return string.Format("{0}_m1_{1}_{2:0000}_ctb" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
            case 11: // 膝上足首間
                return string.Format("{0}_m2_{1}_{2:0000}_ct" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
            case 12: // 膝下
                return string.Format("{0}_m3_{1}_{2:0000}_tb" + colSym, m_SexSymS[sexDiv], m_JobSymS[jobDiv], subDiv);
            case 13: // 肌タトゥー
                return string.Format("c_ac_{0:0000}_skin" + colSym, subDiv);
            default:
                // An unknown site returns null, as in `PartIdToPath`.
                return null;
        }
	}


	// PartIdに変換　現状カード用
	public static long PartIdFromName(string name) {
		// A null name, an empty name after the colour suffix is removed, or a name with no
		// underscore all give 0.
		if( name == null ) {
			return 0;
		}
        // The split is done before any colour suffix is removed, which does not matter because the
        // suffix is always the last segment and the indexes used below come earlier.
        string []splitKey = name.Split('_');
		int subDiv = 0;
		string wepSym = null;
		string jobSym = null;
		string sexSym = null;
		int siteDiv = 0;
		int colDiv = 0;
		int colPos = name.LastIndexOf( "_" );	// カラーバリエーション識別を最後に必ず付けることにする　例:_c _aplha
		// A colour suffix is recognised only when the last underscore is second to last, as in
		// "c_ac_0003_acc_b", which gives colour 2; "c_ac_0003_acc" has none.
		if( colPos == name.Length - 2 )
		{
			colDiv = (int)name[name.Length - 1] - (int)'a' + 1;
			name = name.Substring( 0, name.Length - 2 );
		}
		if( string.IsNullOrEmpty( name ) ) {
			return 0;
		}
		colPos = name.LastIndexOf( "_" );	// カラーバリエーション識別を最後に必ず付けることにする　例:_c _aplha
		if( colPos == -1 )
		{
			return 0;
		}
		// The text from the last underscore on selects the site, so "_cap1", "_cap2" and "_cap"
		// are told apart by exact match.
		switch( name.Substring( colPos ) )
		{
			case "_face":
				siteDiv = 1;
				// Index-0 placeholders add nothing to the shared job and weapon digits, which
				// leaves those digits for the symbol that matters to this site.
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
				sexSym = splitKey[0];   //muscle始まりには対応していない	
				// `int.Parse` throws if the chosen segment is not numeric; padding such as "007"
				// parses to 7.
				subDiv = int.Parse(splitKey[1]);
				break;
            case "_hair":
                siteDiv = 2;
                wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
                jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
                sexSym = splitKey[0];   //muscle始まりには対応していない
                subDiv = int.Parse(splitKey[1]);
                break;
			case "_tops":
				siteDiv = 3;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = splitKey[2];
				sexSym = splitKey[0];   //muscle始まりには対応していない
				subDiv = int.Parse(splitKey[3]);
				break;
			case "_bottoms":
				siteDiv = 4;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = splitKey[2];
                sexSym = splitKey[0];   //muscle始まりには対応していない
				subDiv = int.Parse(splitKey[3]);
				break;
			case "_cap1":
				siteDiv = 6;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
                sexSym = splitKey[0];   //muscle始まりには対応していない
				subDiv = int.Parse(splitKey[2]);
				break;
			case "_cap2":
				siteDiv = 7;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
                sexSym = splitKey[0];   //muscle始まりには対応していない
				subDiv = int.Parse(splitKey[2]);
				break;
			case "_cap":
				siteDiv = 8;
				wepSym = m_WepSymS[0];
				jobSym = m_JobSymS[0];
				sexSym = splitKey[0];
				subDiv = int.Parse(splitKey[2]);
				break;
			case "_acc":
				siteDiv = 9;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
				sexSym = splitKey[0];
				subDiv = int.Parse(splitKey[2]);
				break;
			case "_ctb":
				siteDiv = 10;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = splitKey[2];
				sexSym = splitKey[0];
				subDiv = int.Parse(splitKey[3]);
				break;
			case "_ct":
				siteDiv = 11;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = splitKey[2];
				sexSym = splitKey[0];
				subDiv = int.Parse(splitKey[3]);
				break;
			case "_tb":
				siteDiv = 12;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = splitKey[2];
				sexSym = splitKey[0];
				subDiv = int.Parse(splitKey[3]);
				break;
			case "_skin":
				siteDiv = 13;
				wepSym = m_WepSymS[0];	// 都合のいい値を入れておく
				jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
				sexSym = splitKey[0];
				subDiv = int.Parse(splitKey[2]);
				break;
			default:
                // Any suffix not listed is treated as a weapon: the weapon symbol is taken as the
                // first four characters and the serial as the third segment.
                siteDiv = 5;
				wepSym = name.Substring(0, 4);
				jobSym = m_JobSymS[0];	// 都合のいい値を入れておく
				sexSym = m_SexSymS[0];  // 都合のいい値を入れておく
				subDiv = int.Parse(splitKey[2]);
				break;
		}
		// Rebuilds the id with the same coefficients used for decoding; a symbol not found in its
		// table gives `IndexOf` −1 and subtracts that field's coefficient instead of throwing.
		long partId = subDiv
			+ System.Array.IndexOf( m_SexSymS, sexSym ) * kSexCoefficient
			+ System.Array.IndexOf( m_JobSymS, jobSym ) * kJobCoefficient
			+ System.Array.IndexOf( m_WepSymS, wepSym ) * kWepCoefficient
			+ siteDiv * kSiteCoefficient
			+ colDiv * kColCoefficient
		;
		return partId;
	}


	// 髪No表示モデル
	public static string GetHairModelPath( int hairtypeNo ) {
        string hairModelPath = null;
        long resourceId = -1;

        // Finds the hair type whose id matches and takes its resource id, which is a packed part
        // id.
        var findIndex = GlobalResources.GLOBAL_RESOURCES.charaHairTypeList.FindIndex(obj => obj.id == hairtypeNo);
        if (findIndex >= 0) {
            resourceId = GlobalResources.GLOBAL_RESOURCES.charaHairTypeList[findIndex].resourceId;
        }

        // When no hair type matches, `resourceId` stays −1 and the method returns null without
        // decoding anything.
        if (resourceId >= 0) {
            hairModelPath = AvatarDisplayUtil.PartIdToPath(resourceId);
        }

        return hairModelPath;
    }

	// 顔No表示モデル
	public static string GetFaceModelPath( int facetypeNo ) {
		string faceModelPath = null;
        long resourceId = -1;

        // Same lookup as `GetHairModelPath`, but over the face type list; no match returns null.
        var findIndex = GlobalResources.GLOBAL_RESOURCES.charaFaceTypeList.FindIndex(obj => obj.id == facetypeNo);
	    if (findIndex >= 0) {
	        resourceId = GlobalResources.GLOBAL_RESOURCES.charaFaceTypeList[findIndex].resourceId;
	    }

        if (resourceId >= 0) {
            faceModelPath = AvatarDisplayUtil.PartIdToPath(resourceId);
        }

        return faceModelPath;
	}


}
