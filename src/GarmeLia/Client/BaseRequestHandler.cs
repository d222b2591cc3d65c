/*
 * Queues outgoing commands as serialized JSON, each stamped with a sequence number, for a caller
 * to drain through Empty and Dequeue. Subclasses add commands through _AddReqeust, while Enqueue
 * puts a ready CommandData back without touching the seed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using GarmeLia.Common;

namespace GarmeLia.Client
{
    /// <summary>
    /// 基準請求類，處理通用請求，如Seed等等
    /// </summary>
    public class BaseRequestHandler
    {
        /// <summary>
        /// 流水號
        /// </summary>
        private int i32Seed = 0;
        /// <summary>
        /// 請求佇列
        /// </summary>
        private Queue<CommandData> requestQueue = new Queue<CommandData>();

        /// <summary>
        /// 加入請求
        /// </summary>
        /// <param name="json"></param>
        protected void _AddReqeust(string command, Dictionary<string, object> json)
        {
            // A command is added only while at most one is waiting, so this path never grows the
            // queue past two, and a dropped call does not use up a seed.
            if(requestQueue.Count <= 1) {
                CommandData cd = new CommandData();
                cd.Command = command;
                cd.JsonData = MiniJSON.Json.Serialize(json);
                // Pre-increment: the first command after construction or ResetSeed gets seed 1,
                // and the next gets 2.
                cd.Seed = ++i32Seed;

                requestQueue.Enqueue(cd);
            }
        }

        /// <summary>
        /// 重設流水號
        /// </summary>
        public void ResetSeed()
        {
            i32Seed = 0;            
        }

        /// <summary>
        /// 佇列是否為空
        /// </summary>
        /// <returns></returns>
        public bool Empty()
        {
            return requestQueue.Count == 0;
        }

        /// <summary>
        /// 移出佇列
        /// </summary>
        /// <returns></returns>
        public CommandData Dequeue()
        {
            // Throws InvalidOperationException on an empty queue, so check Empty first.
            return requestQueue.Dequeue();
        }

        /// <summary>
        /// 放入佇列
        /// </summary>
        /// <param name="data"></param>
        public void Enqueue(CommandData data)
        {
            requestQueue.Enqueue(data);
        }
    }
}
