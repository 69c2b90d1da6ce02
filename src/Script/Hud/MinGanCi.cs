/// <summary>
/// 敏感词检查
/// </summary>
public class MinGanCi
{
	public static MinGanCi Instant = new MinGanCi ();

	private string[] words = { "fuck", "shit", "傻逼", "操你", "妈的", "法轮", "台独", "管理员", "客服", "官方", "admin" };

	public bool isMinGan (string str)
	{
		foreach (string word in words) {
			// Matching ignores case and finds substrings, so text that merely contains a listed
			// word, such as "Administrator", counts as sensitive.
			if (str.IndexOf (word, System.StringComparison.OrdinalIgnoreCase) >= 0) {
				return true;
			}
		}
		return false;
	}
}
