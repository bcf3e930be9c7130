/// <summary>
/// Holds fixed string tags, one per debug area: server, database, assets manager, io and five
/// developer channels.
/// </summary>
public class DebugInterests  {
	public const string S = "server";
	public const string D = "database";
	public const string A = "assetsmanager";
	public const string IO = "io";
	public const string AL = "dev_a";
	public const string NK = "dev_b";
	public const string NC = "dev_c";
	public const string BE = "dev_d";
	public const string ME = "dev_e";
}
