/// <summary>
/// A server address: host name and port.
/// </summary>
public class HostAndPort
{
    public string host;
    public int port;

    public HostAndPort(string host, int port)
    {
        this.host = host;
        this.port = port;
    }

    public override string ToString()
    {
        return host + ":" + port;
    }
}

/// <summary>
/// The web site a proxy server stands for.
/// </summary>
public enum ProxyWebSiteCode
{
    Default = 0,
}
