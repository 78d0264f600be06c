using System.Collections.Generic;

namespace SUIFW
{
    /// <summary>
    /// Messages between the UI forms: listeners by message type, each receiving the KeyValuesUpdate
    /// that is sent.
    /// </summary>
    public class MessageCenter
    {
        /// <summary>
        /// A listener of one message type.
        /// </summary>
        public delegate void DelMessageDelivery(KeyValuesUpdate kv);

        /// <summary>
        /// The listeners by message type.
        /// </summary>
        private static Dictionary<string, DelMessageDelivery> _dicMessages = new Dictionary<string, DelMessageDelivery>();

        /// <summary>
        /// 增加消息的监听
        /// </summary>
        public static void AddMsgListener(string messageType, DelMessageDelivery handler)
        {
            DelMessageDelivery listeners;
            _dicMessages.TryGetValue(messageType, out listeners);
            _dicMessages[messageType] = listeners + handler;
        }

        /// <summary>
        /// 取消所有指定消息的监听
        /// </summary>
        public static void ClearALLMsgListener()
        {
            _dicMessages.Clear();
        }

        /// <summary>
        /// Calls every listener of the message type; a type without listeners is dropped.
        /// </summary>
        public static void SendMessage(string messageType, KeyValuesUpdate kv)
        {
            DelMessageDelivery listeners;
            if (_dicMessages.TryGetValue(messageType, out listeners) && listeners != null)
            {
                listeners(kv);
            }
        }
    }
}
