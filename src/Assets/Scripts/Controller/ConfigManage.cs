/// <summary>
/// Lazily created single instance whose only content is one shared ExcelManage for reading the data
/// tables.
/// </summary>
public class ConfigManage
{
    private static ConfigManage _instant;

    public static ConfigManage Instant
    {
        get
        {
            if (_instant == null)
            {
                _instant = new ConfigManage();
            }
            return _instant;
        }
    }

    public ExcelManage excelManage = new ExcelManage();
}
