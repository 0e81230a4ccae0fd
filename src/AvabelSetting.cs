/*
 * Holds the app-wide client settings in one shared object, `Instance`, with top-level values
 * common to every platform and one `Data` block per platform. `GetDataOnPlatform` picks the block
 * that matches `Application.platform` and the Android store flags on `GameSystemBase`. The
 * `...OnPlatform` properties read through that choice and return null or false when no block
 * applies. `UpdateCurrentServerInfo` hands the shared server list to `ServerInfo` so it can
 * overwrite the current server entry. `ForceLowModelSetting` matches the running device model
 * against a list of name prefixes.
 */
using System;
using UnityEngine;

public class AvabelSetting
{
    /// <summary>
    /// `UpdateCurrentServerInfo` passes this whole array to
    /// `ServerInfo.OverwriteCurrentServerInfoByGroupNo`; while it is null that call is skipped.
    /// </summary>
    public ServerInfo[] ServerInfoList; // サーバー情報リスト
    /// <summary>
    /// Fallback text for `InfomationOnPlatform`, used when the platform block is missing or its own
    /// `Infomation` is null.
    /// </summary>
    public string Infomation = string.Empty;	// お知らせ

    public string OverwriteGaeHost;  // GaeHostを上書きする場合指定. シミュレータのホスト名等
    public bool GaeSSLConnection; // GAE通信をSSLで行うかどうか

    public bool EmergencyExist=false;	// 緊急メンテ有無
    public string EmergencyText=null;	// 緊急メンテメッセージ

    // メンテナンス中の表示テキスト
    public bool MentenansExist = false;	// メンテナンス有無
    public string MentenansText = null;	// メンテナンスメッセージ

    /// <summary>
    /// Entries are prefixes, not full names: `ForceLowModelSetting` is true when
    /// `SystemInfo.deviceModel` starts with any of them.
    /// </summary>
    public string[] ForceLowModelDevices;   // 強制的に標準モデルで描画する端末名
    public bool CRCCheck=false; // マスターデータのCRCチェック
    public bool MyCacheSystem = false;  // 新デバッグキャッシュを使う.
    public int CachingExpirationDelayDay = -1;  // キャッシュの有効期間猶予日数.
    public bool isEncryption;        // クライアントからGAEへの通信を暗号化する。(平文の場合はfalse)
    
    /// <summary>
    /// The one shared settings object, created when the type is first used; static members such as
    /// `UpdateCurrentServerInfo` read it rather than a passed-in instance.
    /// </summary>
    public static AvabelSetting Instance = new AvabelSetting();
    
    public Data ForIos;
    public Data ForEditor;
    public Data ForAndroid;
    public Data ForGoogleplay;
    public Data ForAmazon;
    public Data ForWindows;
    public Data ForWinApp;

    /// <summary>
    /// Settings that can differ per platform; `GetDataOnPlatform` returns one of the `For...`
    /// fields of this type, and the top-level fields above hold what is shared.
    /// </summary>
    public class Data
    {
        public string NewClientVersion;		 // 最新バージョン
        public string MarketUrl;			 // マーケットURL
        public string VersionupUrl;			 // バージョンアップ案内ページURL

        public string EmergencyUrl;			 // 緊急メンテ案内ページURL
        public string MentenansUrl;			 // メンテナンス案内ページURL

        public string ContactusUrl;			// 問い合せURL
        public string PromotionUrl;			// 広報URL

        public string GarnorexAccountFaqUrl; // アカウントFAQのURL
        public string MigrationDescriptionUrl; // 新規引き継ぎの説明URL
        public string MigrationDifferOSUrl; // OSが違う場合の引き継ぎ手順URL
        public string ModelChangeDescriptionUrl; // 機種変更の引き継ぎ手順URL

        public string Infomation;		// 運営からのお知らせ
		
        public string ApkUrl;               //Apkファイルのダウンロード先
        public string AppStoreUrl;      // AppStoreへのリンク

        // LINE連携パッケージ名
        public string LinePackageName;
        public string LineUrlScheme;             // URLスキーム設定

        // その他リンクバナー情報List
        public LinkIconData[] OtherLinkIconList;

        public string GachaAppealPageUrl;	    // ガチャ申請ページURL
        public string GachaRevisionTextUrl;	        // ガチャ修正版提供のお知らせURL
        public bool IgnoreDrawRangeNoticeServer;


        public string InvalidateDebugFlagVersion;   // 指定したバージョンの場合デバッグフラグを無効(nullなら無効)
        
        
        /*
         * 以下はデバッグ用抑制フラグ 
         */
        public bool IgnoreFirstOpenBrowser; // 初回ブラウザ起動を抑止。
        public bool IgnoreStartupWebApiAll; // 起動時のWebApiをすべて抑止。
        /// <summary>
        /// Defaults to true, unlike the other suppression flags here, so this API stays suppressed
        /// unless a loaded setting turns it off.
        /// </summary>
        public bool IgnoreStartupCourseInfoWebApi = true; // 起動時のコース情報取得ApiをAPI_SearchCourseInfoのみ抑止。
        public bool IgnorePartytrack;     	// PartyTrack抑止。
        public bool IgnoreAppsFlyer;      	// AppsFlyer抑止。
        public bool IgnoreSmartBeat;      	// SmartBeat抑止。
        public bool IgnoreFelloPush;      	// FelloPush抑止。
        public bool IgnoreWebApiOnTimeout;	// タイムアウト時のWebApiを抑止。
        public bool IgnoreACShop;      		// ACショップ抑止。
        public bool IgnoreMonthlyCourse;	// 月額コース抑止。
        public bool IgnoreFriendCode;	  	// フレンドコード抑止。
        public bool IgnoreSerialCode;   	// シリアルコード抑止。
        public bool IgnoreUserAffiliate;  	// ユーザーアフィリエイト。
        public bool IgnoreMigration;		// 引き継ぎ抑止。
        public bool IgnoreLobiRec;        	// Lobi録画呼び出し抑止。
        public bool IgnoreNoahOffer;      	// ノアオファー抑止。
        public bool IgnoreNoahBanner;     	// ノアバナー抑止。
        public bool IgnoreNoahReward;     	// ノアリワード抑止。
        public bool IgnoreNoah;           	// ノア全部抑止。
        public bool NotUseHttpsOnWebviewLogin; // WebviewログインをHTTPSで行わない。
        public int ACShopItemIdBagFrame; 	    // バック拡張ハートの商品ID.
        public int ACShopItemIdBagWeight;       // バック拡張筋力の商品ID.
        public int ACShopItemIdWarehouse;       // 倉庫拡張の商品ID.
        public int ACShopItemIdQuest;           // クエスト受注拡張(ハート)の商品ID.
        public int ACShopItemIdQuest2;          // クエスト受注拡張(筋力)の商品ID.
        public int ACShopItemIdDungeonPoint;    // 本島出発ポイント20の商品ID.
        public int ACShopItemIdDefenseStamina;  // 防衛スタミナ5の商品ID.
        public int ACShopItemIdJobChange;       // 転職許可証できる商品ID.
        public int ACShopItemIdPetBoxFrame;     // パペ収納拡張の商品ID.
        public int ACShopGachaIdWeapon;         // ガチャID:武器.
        public int ACShopGachaIdCloth;          // ガチャID:洋服.
        public int ACShopGachaIdEquipUpgrade;   // ガチャID:アップグレード装備.
        public int ACShopGachaIdEquipEvolution; // ガチャID:進化装備.
        public int ACShopGachaIdEquipElement;   // ガチャID:精霊の加護.
        public int ACShopGachaIdEquipLvUnlimit; // ガチャID:上限開放装備.
        public int ACShopGuideDaysInventory        ; // ショップ在庫更新ガイド表示日数.
        public bool ACShopIgnoreMyRoomOpenCheck;    // ACショップのマイルーム開封チェック無視.
        public int ACShopGachaIdAuction;           // ガチャID:オークションキップ.

        public string ACShopImgSettingFileName = string.Empty;    // ACショップで使用するバナー画像一覧を記載したファイル.
        public bool IgnorePremiumTrade;   	// カード売買抑止.
        public bool IgnoreNeoAuthLogin;   	// 新認証ログイン抑止.
        public int NeoAuthLoginOverloadErrorCode = 16;       // リトライさせるReturnCode。
        public bool IgnoreNeoLimitDisplayNumber;  // NEO残り表示枚数の無視フラグ
        public bool ForceSelectInternationalServer;  // 表記だけ海外を選択する.
        public bool IsNewVerWvWCircumstancesWindow;  // 新春合戦ゲーム時間、守備兵箱表示有無(trueだと表示)
        public bool ForceDispLoginButton;            // ファイルの最終更新日を無視してログインボタンを表示.
        public bool ForceGetProccessMapping;         // プロセスマッピングを強制所得する(QA用)
        public bool IgnoreIOSAccountBackupUserDefaults; // IOSのアカウントタイプのバックアップストレージにUserDefaultsを使用しない(protected_pwは使用する)
        public string[] PlayerPrefsDelKey;           // 終了直前に削除キーの設定
        /// <summary>
        /// Also defaults to true, so the feature stays suppressed unless a setting clears it.
        /// </summary>
        public bool IgnoreGachaAddStatus = true;     //モンスターガチャのレベルアップ機能を抑止.
        public bool IgnorePGSAutoLoginOnTitle;           // タイトルでのGooglAuth自動ログイン試行の抑制 (デバッグ用)
        public bool UseDialogPGSAutoLoginOnTitle;        // プレイ生スイッチ自動ログインの失敗時に、アカウント再取得ダイアログの表示
        /// <summary>
        /// Each entry carries its own progress bar Y positions as well as the image URL; see
        /// `ImageUrlData` for the defaults.
        /// </summary>
        public ImageUrlData[] GameLogoSceneBackImageList; // ゲームロゴシーンのバック画像
        public ImageUrlData[] LoadingBackImageList; // プレイ中のローディング画面のバック画像
        
        /// <summary>
        /// お知らせメッセージ
        /// </summary>
        public string NoticeMessage =string.Empty;

        public bool IgnoreInternalResources;

        public FelloTagData[] FelloTagList;
    }

    /// <summary>選択されているGAEサーバーのGroupNoを含むServerinfoを外部ファイルから取得起動.</summary>
    public static void UpdateCurrentServerInfo()
    {
        // With no server list loaded the current server info is left untouched instead of being
        // overwritten.
        if (Instance.ServerInfoList != null)
        {
            ServerInfo.OverwriteCurrentServerInfoByGroupNo(Instance.ServerInfoList);
        }
    }

    /// <summary>現在のプラットフォームに応じた端末別変数群取得.</summary>
    public Data GetDataOnPlatform()
    {
        // Maps the runtime platform to one block: iPhone to `ForIos`, Windows player to
        // `ForWindows`, Windows and macOS editors to `ForEditor`, and all three WSA player targets
        // to `ForWinApp`.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return ForIos;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the store flags decide the block: Google Play wins first, then TormeTo,
            // and only if neither flag is set is the block chosen by which fields are filled in.
            if (GameSystemBase.IsGoogleplayPlatform)
            {
                return ForGoogleplay;
            }
            else if (GameSystemBase.IsTormeToPlatform)
            {
                return ForAndroid;
            }
            else
            {
                // With neither flag set, `ForGoogleplay` is preferred when it is non-null;
                // otherwise `ForAndroid` is used, even if that is null too.
                return (ForGoogleplay != null) ? ForGoogleplay : ForAndroid;
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return ForWindows;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return ForEditor;
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return ForEditor;
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerARM)
        {
            return ForWinApp;
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            return ForWinApp;
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX64)
        {
            return ForWinApp;
        }

        // Any other platform, such as a macOS or Linux player, gets null, so every property below
        // returns null or false there.
        return null;
    }

    /// <summary>両端末の新バージョン取得.</summary>
    public string NewClientVersionOnPlatform
    {
        // Each getter calls `GetDataOnPlatform` twice and nothing is cached, so a changed platform
        // field or `For...` block is seen on the next read.
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().NewClientVersion : null; }
    }

    public string MarketUrlOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().MarketUrl : null; }
    }

    public string VersionupUrlOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().VersionupUrl : null; }
    }

    public string EmergencyUrlOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().EmergencyUrl : null; }
    }

    public string MentenansUrlOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().MentenansUrl : null; }
    }

    public string ContactusUrlPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().ContactusUrl : null; }
    }
    
    public string PromotionUrlOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().PromotionUrl : null; }
    }

    public string InfomationOnPlatform
    {
        // Two-level fallback: the platform's own `Infomation` is used when present; otherwise the
        // top-level `Infomation` is returned, even when no platform block exists.
        get { return (GetDataOnPlatform() != null && GetDataOnPlatform().Infomation != null) ? GetDataOnPlatform().Infomation : Infomation; }
    }

    public string ApkUrlOnPlatform
    {
        // The APK link is handed out only on the TormeTo platform. On every other platform this
        // is null even if ApkUrl is set.
        get { return (GetDataOnPlatform() != null && GameSystemBase.IsTormeToPlatform) ? GetDataOnPlatform().ApkUrl : null; }
    }

    public string LinePackageNameOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().LinePackageName : null; }
    }
    public string LineUrlSchemeOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().LineUrlScheme : null; }
    }
    public LinkIconData[] OtherLinkIconList
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().OtherLinkIconList : null; }
    }

    public string GachaAppealPageUrl
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().GachaAppealPageUrl : null; }
    }

    public string GachaRevisionTextUrl
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().GachaRevisionTextUrl : null; }
    }
    
    public bool IgnoreDrawRangeNoticeServerOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().IgnoreDrawRangeNoticeServer : false; }
    }
    
    public string InvalidateDebugFlagVersionOnPlatform{//デバッグフラグがきく最後のバージョン.
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().InvalidateDebugFlagVersion : null; }
    }

    public bool IgnoreFirstOpenBrowserOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().IgnoreFirstOpenBrowser : false; }
    }

    /// <summary>
    /// Unlike the `...OnPlatform` properties, this reads the shared device list and does not depend
    /// on the platform block.
    /// </summary>
    public bool ForceLowModelSetting
    {
        get
        {
            if (ForceLowModelDevices != null)
            {
                string deviceModel = SystemInfo.deviceModel;

                foreach (string device in ForceLowModelDevices)
                {
                    // Prefix test, so an entry "SC-02" matches device models "SC-02E" and
                    // "SC-02F"; the first match returns true and the rest are not checked.
                    if (deviceModel.StartsWith(device))
                    {
                        return true;
                    }
                }
            }

            // A null list or no matching prefix means the normal model setting applies.
            return false;
        }
    }
    public bool IgnoreStartupWebApiAllOnPlatform
    {
        get { return GetDataOnPlatform() != null ? GetDataOnPlatform().IgnoreStartupWebApiAll : false; }
    }
}



/// <summary>
/// One entry of `Data.OtherLinkIconList`, exposed through `AvabelSetting.OtherLinkIconList` for the
/// current platform.
/// </summary>
public class LinkIconData {
    public string LinkUrl;          //   リンク先URL
    public string LinkImg;			//   アイコン画像
    public int LinkImgWidth;        //   アイコン画像横幅
}

// 背景画像のURLとインジケータの表示Y座標

public class ImageUrlData {
    public string ImgUrl;          //   画像URL
    /// <summary>
    /// These defaults apply to any entry whose settings leave the Y positions unset.
    /// </summary>
    public float mainProgressY = -110;//   プログレスバー表示Y座標
    public float subProgressY = -150;//   サブプログレスバー表示Y座標
}

/// <summary>
/// Name and value pair held in `Data.FelloTagList`.
/// </summary>
public class FelloTagData
{
    public string TagName;
    public string TagValue;
}
