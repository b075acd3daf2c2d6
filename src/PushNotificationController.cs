/*
 * Registers with OneSignal on Awake, records this device's player id when it arrives, and
 * schedules localized gift reminders aimed at that id. Gift posts a reminder for a given time, and
 * Hours24 posts one for a day after now, which OnApplicationQuit does on each quit. A tapped
 * notification opens the gift through the scene's GameEventManager and logs an analytics event.
 * The static enable property gates both senders and forwards the setting to OneSignal's
 * subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushNotificationController : MonoBehaviour {
    static bool                        m_enable = true;
    public  GoogleAnalyticsV3 m_googleAnalytics;

    /// <summary>
    /// Stays empty until HandleIdsAvailable runs, so a notification built before then lists an
    /// empty string as its only player id.
    /// </summary>
    static string                      m_userId = string.Empty;

    static Sprite m_smallIconStatic;
    static Sprite m_middleIconStatic;
    static Sprite m_bigIconStatic;
	// Use this for initialization
	void Awake () { 
      OneSignal.Init ("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
      OneSignal.EnableNotificationsWhenActive(true);
      RequestIds ();
	}

    static string oneSignalDebugMessage;
    void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)
    {
        // Needs an active object named GameEventManager carrying that component in the scene.
        GameObject.Find("GameEventManager").GetComponent<GameEventManager>().GiftClick(true);
        m_googleAnalytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("push-notification")
          .SetEventAction("from present"));
    }

    /// <summary>
    /// The ids arrive asynchronously in HandleIdsAvailable.
    /// </summary>
    void RequestIds()  {
         OneSignal.GetIdsAvailable(HandleIdsAvailable);
    }
    void HandleIdsAvailable (string userID, string pushToken) {

        m_userId = userID;
    }

    /// <summary>
    /// Gift and Hours24 build the same message from the get_your_present text, with one entry per
    /// language key.
    /// </summary>
    static public void Gift(System.DateTime _time) {
        if (!enable)
            return;
        // Create the notification.
        Dictionary<string, object> notification = new Dictionary<string, object>
      {
          { "contents", new Dictionary<string,string>
            {
              {"en", Localization.GetText("get_your_present", Language.EN) },
              {"ru", Localization.GetText("get_your_present", Language.RU) },
              {"ua", Localization.GetText("get_your_present", Language.UA) },
              {"de", Localization.GetText("get_your_present", Language.DE) },
              {"es", Localization.GetText("get_your_present", Language.ES) },
              {"fr", Localization.GetText("get_your_present", Language.FR) },
              {"pt", Localization.GetText("get_your_present", Language.PT) }
            }
          },
      
      };

        // Target specific players "include_player_ids" & iOS objects.
        notification["include_player_ids"] = new List<string> { m_userId };
        // The "U" format converts the time to universal time and writes it as a full date and
        // time.
        notification["send_after"] =  _time.ToString ("U");
        notification["big_icon"] = m_bigIconStatic;

        // Send the notification.
        OneSignal.PostNotification(notification);
        OneSignal.EnableSound(true);
    }

    static public void Hours24() {
        if (!enable)
            return;
        // Create the notification.
        Dictionary<string, object> notification = new Dictionary<string, object>
            {
          { "contents", new Dictionary<string,string>
            {
              {"en", Localization.GetText("get_your_present", Language.EN) },
              {"ru", Localization.GetText("get_your_present", Language.RU) },
              {"ua", Localization.GetText("get_your_present", Language.UA) },
              {"de", Localization.GetText("get_your_present", Language.DE) },
              {"es", Localization.GetText("get_your_present", Language.ES) },
              {"fr", Localization.GetText("get_your_present", Language.FR) },
              {"pt", Localization.GetText("get_your_present", Language.PT) }
            }
          },
      
      };

        // Target specific players "include_player_ids" & iOS objects.
        notification["include_player_ids"] = new List<string> { m_userId };
        // Set 24 hours after the moment of the call, so each quit posts a reminder for a full day
        // after that quit.
        notification["send_after"] = System.DateTime.Now.ToUniversalTime().AddHours(24).ToString("U");
        notification["big_icon"] = m_bigIconStatic;

        // Send the notification.
        OneSignal.PostNotification(notification);
        OneSignal.EnableSound(true);
    }

    /// <summary>
    /// Setting stores the value and forwards it to OneSignal's subscription, so false stops both
    /// Gift and Hours24 from posting here and turns off the device's subscription.
    /// </summary>
    static public bool enable {
        set{
            m_enable = value;
            OneSignal.SetSubscription(m_enable);
        }

        get {
            return m_enable;
        }
    }

    /// <summary>
    /// Runs as the app quits and schedules the next-day reminder while enable is true.
    /// </summary>
    void OnApplicationQuit() {
        Hours24 ();
    }
}
