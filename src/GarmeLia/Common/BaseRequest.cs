namespace GarmeLia.Common
{
    /// <summary>
    /// 請求基準類
    /// </summary>
    public class BaseRequest
    {
    }
}
