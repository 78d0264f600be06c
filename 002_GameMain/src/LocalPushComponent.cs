/*
 * Schedules localized "come back" notifications when the component starts. Init clears every
 * pending local notification and then queues twelve new ones, one for each 6-hour step of absence.
 */
using GameFramework;
using System;
using UnityEngine;
using UnityGameFramework.Runtime;

public class LocalPushComponent : GameFrameworkComponent
{


    protected override void Awake()
    {
        base.Awake();
    }

    public void Start()
    {
        Init();
    }

    private void Init()
    {
        CleanNotification();

        for (int i = 1; i < 13; i++)
        {
            int id = i;
            string title = CustomParseLanguage.GetLanguage("It has been {0} hours since you left the game.");
            string content = CustomParseLanguage.GetLanguage("Enter the game to see the offline benefits of the mine car!");
            // Ids run from 1 to 12. The delay grows by 21600000 per id while the title's hour
            // figure grows by 6: for example, id 2 gets a delay of 43200000 and shows 12 hours.
            LocalNotification.SendNotification(id, 21600000 * id, string.Format(title, 6 * id), content, new Color32(0xff, 0x44, 0x44, 255));
        }

    }




    public static void StartPushIOSMessage(string message, DateTime dt, bool isRepeatDay)
    {
        NotificationMessage(message, dt, isRepeatDay);
    }
    public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
    }






    /// <summary>
    /// 将原有的本地通知全部清除
    /// </summary>
    private void CleanNotification()
    {
        LocalNotification.ClearNotifications();
    }






}
