/*
 * Keeps one CommandData by reference; the constructor stores whatever it gets, null included.
 */
namespace GarmeLia.Client
{
    /// <summary>
    /// 逾時待重送的請求
    /// </summary>
    public class RequestInfo
    {
        public CommandData Data;

        public RequestInfo(CommandData data)
        {
            Data = data;
        }
    }
}
