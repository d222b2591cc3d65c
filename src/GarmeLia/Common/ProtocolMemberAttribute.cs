using System;

namespace GarmeLia.Common
{
    /// <summary>
    /// 標示可序列化的協定類
    /// </summary>
    public class ProtocolMemberAttribute : Attribute
    {
    }
}
