/*
 * Provides static shortcuts onto the SUIFW MessageCenter. SendMessage wraps a name and content
 * into a KeyValuesUpdate before sending it under a message type. Sender forwards a ready-built
 * one, Receiver adds a listener and ClearALLMsgListener drops all listeners.
 */
using UnityEngine;
using System;
using SUIFW;
public class MessageMgr : MonoBehaviour
{
    public static void SendMessage(string msgType, string msgName, System.Object msgContent)
    {
        KeyValuesUpdate info = new KeyValuesUpdate(msgName, msgContent);
        MessageCenter.SendMessage(msgType, info);
    }

    public static void Sender(string msgType, KeyValuesUpdate kvs)
    {
        MessageCenter.SendMessage(msgType, kvs);
    }

    public static void Receiver(string messagType, SUIFW.MessageCenter.DelMessageDelivery handler)
    {
        MessageCenter.AddMsgListener(messagType, handler);
    }

    public static void ClearALLMsgListener()
    {
        MessageCenter.ClearALLMsgListener();
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
