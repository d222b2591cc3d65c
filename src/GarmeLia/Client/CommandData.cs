/*
 * Plain holder whose public fields this class never checks or sets.
 */
namespace GarmeLia.Client
{
    /// <summary>
    /// 佇列中的請求：命令、Json內容與流水號
    /// </summary>
    public class CommandData
    {
        public string Command;
        public string JsonData;
        public int Seed;
    }
}
