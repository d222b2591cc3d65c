/*
 * Subclasses implement Response, which gets a command name and its parsed Json as a string-keyed
 * dictionary.
 */
using System.Collections.Generic;

namespace GarmeLia.Client
{
    /// <summary>
    /// 基準回應類，依命令把Json交給對應的回呼
    /// </summary>
    public abstract class BaseNotifyHandler
    {
        public abstract bool Response(string command, Dictionary<string, object> json);
    }
}
