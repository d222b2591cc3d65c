/*
 * Public fields only, starting as ErrorCode 0, a null ErrorMessage and Result false.
 */
namespace GarmeLia.Common
{
    /// <summary>
    /// 回應基準類，JsonConvert以_E、_M、_R收發
    /// </summary>
    public class BaseNotify
    {
        public int ErrorCode;
        public string ErrorMessage;
        public bool Result;
    }
}
