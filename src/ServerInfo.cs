/*
 * Describes a game server through its group number, its game host and port, and its resource and
 * web API locations. Resource URLs are built by joining strings. A static currentServerInfo holds
 * the selected server. The Overwrite methods patch it from other instances matched by group
 * number, so it must be set before they run or they do nothing. ServerMappingInfoList reads
 * currentServerInfo to pick host and port pairs for the current group, and it requires
 * currentServerInfo to be non-null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PluginsOnly;

// サーバー情報
public class ServerInfo
{
    /// <summary>
	/// サーバのgroupNo
    /// </summary>
    public int serverGroupNo = -1;
    /// <summary>
    /// サーバの名称
    /// </summary>
    public string name;
    /// <summary>
    /// サーバのIPアドレス
    /// </summary>
    public string host;
    /// <summary>
    /// サーバのポート
    /// </summary>
    public int port;
    /// <summary>
    /// リソースサーバのURL
    /// </summary>
    public string resourceServerUrl;
    /// <summary>
    /// データ上の場所
    /// </summary>
    public string resourceDirPathForVersion;
    /// <summary>
    /// datファイル名
    /// </summary>
    public string datFileName = "dat.zip";
    /// <summary>
    /// WebAPIサーバのURL
    /// </summary>
    public string webAPIHttpHost;
    /// <summary>
    /// デバッグ用のサーバであるか
    /// </summary>
    public bool isDevelopServer;
    /// <summary>
    /// ユーザ限定のデベロップ専用サーバであるか
    /// </summary>
    public bool semiDevelopServer;

    /// <summary>
    /// ネットワーク接続時のホスト・ポート番号の組み合わせ一覧
    /// </summary>
    public ServerMappingInfoList serverMappingInfoList = new ServerMappingInfoList();

	/// <summary>
	/// Null means no proxy site code, and OverwriteCurrentServerInfo copies only non-null values.
	/// </summary>
	public ProxyWebSiteCode? proxyWebSiteCode = null;

    /// <summary>
    /// The getter is private, so only ResourceServerDataUrl reads this value; a non-empty value is
    /// a format string whose {0} gets ResourceDirPath.
    /// </summary>
    public string ProxyResourceServerDataUrlFormat{private get; set;}


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ServerInfo(bool isDevelop, int serverGroupNo, string name, string host, int port, string resSrvUrl, string resDirPath, string webHost, ProxyWebSiteCode? proxyWebSiteCode = null)
    {
		// semiDevelopServer stays false here, while datFileName and serverMappingInfoList keep
		// their field initializers.
		this.serverGroupNo = serverGroupNo;
        this.name = name;
        this.host = host;
        this.port = port;
        resourceServerUrl = resSrvUrl;        
        resourceDirPathForVersion = resDirPath;
        isDevelopServer = isDevelop;
        webAPIHttpHost = webHost;
		this.proxyWebSiteCode = proxyWebSiteCode;
    }
    

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ServerInfo()
    {
    }

    /// <summary>
    /// 現在選択されているサーバ情報
    /// </summary>
    public static ServerInfo currentServerInfo = null;

    /// <summary>
    /// A new HostAndPort is built from the current host and port on each read.
    /// </summary>
    public HostAndPort ProxyGameServerHostPort{
        get{
            return new HostAndPort(host, port);
		}
    }
    
    /// <summary>
    /// データの配布場所
    /// </summary>
    public string ResourceServerUrl
    {
        get
        {
            // Joins the three parts with no separator added, so each part must carry its own
            // trailing slash where one is needed.
            return resourceServerUrl + resourceDirPathForVersion + GameConstants.ResourceDirPath;
        }
    }

    public string ResourceServerXmlUrl
    {
        get
        {
            return resourceServerUrl + resourceDirPathForVersion;
        }
    }

    public string ResourceServerDataUrl
    {
        get
        {
            // Without a proxy format this equals ResourceServerUrl; with one, the base URL and
            // version directory are ignored.
            if(string.IsNullOrEmpty(ProxyResourceServerDataUrlFormat) == true){
                return ResourceServerUrl;
            }else{
                return string.Format(ProxyResourceServerDataUrlFormat, GameConstants.ResourceDirPath);
            }
        }
    }

    // サーバー番号を取得する
    public int worldNo
    {
        get { return serverGroupNo; }
        set { serverGroupNo = value; }
    }

    /// <summary>
    /// 複製を作る（現在はフィールドが全てがMemberwiseClone可能なので、そのまま再現）
    /// </summary>
    /// <returns></returns>
	public ServerInfo Clone() {
		// The copy is shallow, so the clone and the source share one serverMappingInfoList, and
		// changes to its entries are seen by both.
		return (ServerInfo)MemberwiseClone();
	}

    /// <summary>
    /// Null strings and a port of 0 or less count as not supplied and leave the current value in
    /// place. Full mode also copies the resource URL, version directory, web API host and proxy
    /// code. serverGroupNo, the development flags, datFileName, the mapping list and the proxy
    /// format are never copied.
    /// </summary>
    public static void OverwriteCurrentServerInfo(ServerInfo info, bool overriteModeFull)
    {
        if (currentServerInfo == null)
        {
            return;
        }

        if (info.name != null) currentServerInfo.name = info.name;
        if (info.host != null) currentServerInfo.host = info.host;
        if (info.port > 0) currentServerInfo.port = info.port;
        if (overriteModeFull)
        {
            if (info.resourceServerUrl != null) currentServerInfo.resourceServerUrl = info.resourceServerUrl;
            if (info.resourceDirPathForVersion != null) currentServerInfo.resourceDirPathForVersion = info.resourceDirPathForVersion;
            if (info.webAPIHttpHost != null) currentServerInfo.webAPIHttpHost = info.webAPIHttpHost;
            if(info.proxyWebSiteCode != null) currentServerInfo.proxyWebSiteCode = info.proxyWebSiteCode;
        }
    }

    /// <summary>
    /// The first entry whose group matches the current server is applied in full mode; with no
    /// match, nothing changes.
    /// </summary>
    public static void OverwriteCurrentServerInfoByGroupNo(ServerInfo[] serverInfoList)
    {
        if (currentServerInfo == null || serverInfoList == null)
        {
            return;
        }

        foreach (ServerInfo info in serverInfoList)
        {
            if (info.serverGroupNo == currentServerInfo.serverGroupNo)
            {
                OverwriteCurrentServerInfo(info, true);
                break;
            }
        }
    }

    /// <summary>
    /// Switches the current group to groupNo but copies only name, host and port, so the resource
    /// and web API locations stay those of the previous server. An unknown groupNo leaves
    /// everything unchanged.
    /// </summary>
    public static void OverwriteCurrentServerInfoFromWorldSelectMenu(int groupNo, ServerInfo[] serverInfoList)
    {
        if (currentServerInfo == null || serverInfoList == null)
        {
            return;
        }

        foreach (ServerInfo info in serverInfoList)
        {
            if (groupNo == info.serverGroupNo)//見つけた時だけ
            {
                // serverGroupNoの上書きのみ
                currentServerInfo.serverGroupNo = info.serverGroupNo;
                OverwriteCurrentServerInfo(info, false);
                break;
            }
        }
    }

}

/// <summary>
/// 接続時のサーバアドレスマッピング
/// サーバAとサーバBが同居している場合も、これを使えばサーバA宛sパケットをサーバBに送ったりできる
/// </summary>
public struct ServerMappingInfo
{
    /// <summary>
	/// サーバのgroupNo
    /// </summary>
    public int serverGroupNo;
    /// <summary>
    /// mapping先のアドレス
    /// </summary>
    public string connect_url;

    /// <summary>
    /// mapping先のポート（mapping先のアドレスが設定されていたときのみ有効）
    /// </summary>
    public int connection_port;

    /// <summary>
    /// GetTitleServerHostArray prefers entries with this flag set for the current group.
    /// </summary>
    public bool is_title_server;  // タイトルサーバとしてもアクセスするフラグ

    // 初期化
	public ServerMappingInfo(int serverGroupNo, string host, int port, bool is_title_server)
    {
        this.serverGroupNo = serverGroupNo;
        this.connect_url = host;
        this.connection_port = port;
        this.is_title_server = is_title_server;
    }
}

/// <summary>
/// A List of mappings with lookups filtered by the group of ServerInfo.currentServerInfo.
/// </summary>
public class ServerMappingInfoList : List<ServerMappingInfo>
{
    public ServerMappingInfoList()
    {
    }

    public ServerMappingInfoList(IEnumerable<ServerMappingInfo> collection)
        : base(collection)
    {
    }

    /// <summary>
    /// resource_list.xml のダウンロード時等のタイトルサーバアクセスに使われる
    /// </summary>
    /// <param name="do_shuffle">順番をシャッフルするか</param>
    /// <returns></returns>
    public HostAndPort[] GetTitleServerHostArray(bool do_shuffle)
    {
        // Falls back to every entry in the current group when none is flagged as a title server;
        // the result is empty when the group has no entries.
        List<ServerMappingInfo> list = base.FindAll(obj => obj.serverGroupNo == ServerInfo.currentServerInfo.serverGroupNo && obj.is_title_server);
        if (list.Count == 0)
        {
            list = base.FindAll(obj => obj.serverGroupNo == ServerInfo.currentServerInfo.serverGroupNo);
        }

        var array = new HostAndPort[list.Count];
        for (int i = 0; i < array.Length; ++i)
        {
            array[i] = new HostAndPort(list[i].connect_url, list[i].connection_port);
        }

        if (do_shuffle)
        {
            // The shuffle is applied only on request; otherwise list order is kept.
            ArrayUtilityPluginsOnly.Shuffle(out array, array);
        }
        return array;
    }

    public HostAndPort GetTitleServerHostRandom()
    {
        HostAndPort[] array = GetTitleServerHostArray(false);
        // Range with int arguments excludes the upper bound, so the index runs from 0 to Length -
        // 1. With no entries, Range(0, 0) returns 0 and indexing the empty array throws.
        return array[UnityEngine.Random.Range(0, array.Length)];
    }

    public HostAndPort GetHost(int use_connect_port, HostAndPort proxyValue)
    {
        // Find returns a default struct when nothing matches, and its serverGroupNo of 0 signals
        // "not found". A mapping stored with group 0 therefore also falls through to proxyValue.
        ServerMappingInfo info = base.Find(obj => obj.serverGroupNo == ServerInfo.currentServerInfo.serverGroupNo && obj.connection_port == use_connect_port);
        if(info.serverGroupNo != 0){
            return new HostAndPort(info.connect_url, info.connection_port);
        }
		return proxyValue;
    }
}
