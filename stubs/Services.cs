// Stand-ins for the online services: the engine's Social API with Google Play Games (a local
// player signs in; scores, achievements and the saved-game slots are kept for the launch and
// the screens print them), OneSignal push notifications (kept and printed when scheduled; the
// host opens the newest) and Google Analytics (hits written to the engine's log).
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>The platform of a device: one local player, and what was reported while signed in.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		bool m_authenticated;
		Dictionary<string, long> m_scores = new Dictionary<string, long>();
		Dictionary<string, double> m_achievements = new Dictionary<string, double>();

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return m_authenticated; } }
		public void Authenticate(Action<bool> callback)
		{
			if (!m_authenticated) Console.WriteLine("[sign-in] signed in as the local player");
			m_authenticated = true;
			// Sign-in always succeeds, and the callback runs before Authenticate returns; on a
			// device it completes later and can fail.
			callback(true);
		}
		protected void SignOutLocal() { m_authenticated = false; }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (m_authenticated) m_achievements[achievementID] = Math.Max(progress, m_achievements.ContainsKey(achievementID) ? m_achievements[achievementID] : 0);
			callback(m_authenticated);
		}
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			// Each board keeps the higher score, even for a board that ranks lower scores first,
			// which would keep the smaller one on the service.
			if (m_authenticated) m_scores[board] = Math.Max(score, m_scores.ContainsKey(board) ? m_scores[board] : long.MinValue);
			callback(m_authenticated);
		}
		public void ShowAchievementsUI() { Console.WriteLine("[achievements]" + string.Concat(m_achievements.Select(a => " " + a.Key + "=" + a.Value + "%"))); }
		public void ShowLeaderboardUI() { Console.WriteLine("[leaderboard]" + string.Concat(m_scores.Select(s => " " + s.Key + "=" + s.Value))); }
	}

	namespace GameCenter
	{
		public class GameCenterPlatform { }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public bool savedGames { get; private set; }
		public class Builder
		{
			bool m_savedGames;
			public Builder EnableSavedGames() { m_savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { savedGames = m_savedGames }; }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }
		public class Builder
		{
			string m_description;
			public Builder WithUpdatedDescription(string description) { m_description = description; return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedDescription = m_description }; }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get; private set; }
		static PlayGamesClientConfiguration s_config;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { s_config = configuration; }
		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}
		public void SignOut() { SignOutLocal(); }
		/// <summary>The cloud slots of the signed-in player, kept for the launch; null without saved games enabled.</summary>
		public ISavedGameClient SavedGame { get { return s_config != null && s_config.savedGames ? m_savedGames : null; } }
		SavedGames m_savedGames = new SavedGames();

		class Slot : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public string Description { get; set; }
			public byte[] Data = new byte[0];
		}

		class SavedGames : ISavedGameClient
		{
			Dictionary<string, Slot> m_slots = new Dictionary<string, Slot>();
			/// <summary>
			/// The data source and conflict strategy are ignored: each slot has a single copy, so
			/// no conflict can arise.
			/// </summary>
			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				if (!Social.localUser.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
				if (!m_slots.ContainsKey(filename)) m_slots[filename] = new Slot { Filename = filename };
				callback(SavedGameRequestStatus.Success, m_slots[filename]);
			}
			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				Slot slot = (Slot)metadata;
				// The caller's array is kept as it is, and a metadata update without a description
				// clears the slot's description.
				slot.Data = updatedBinaryData;
				slot.Description = updateForMetadata.UpdatedDescription;
				callback(SavedGameRequestStatus.Success, slot);
			}
			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				completedCallback(SavedGameRequestStatus.Success, ((Slot)metadata).Data);
			}
		}
	}
}

/// <summary>Stand-in for the OneSignal push service.</summary>
public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
	public delegate void IdsAvailable(string playerID, string pushToken);

	static NotificationReceived s_handler;
	/// <summary>
	/// A new id is made on each launch, so an id kept from an earlier run matches no one here,
	/// whereas the service keeps an id for the whole install.
	/// </summary>
	static readonly string s_userId = Guid.NewGuid().ToString();
	static List<Dictionary<string, object>> s_posted = new List<Dictionary<string, object>>();
	public static bool notificationsWhenActive { get; private set; }
	public static bool sound { get; private set; }
	public static bool subscribed { get; private set; } = true;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate) { s_handler = inNotificationDelegate; }
	public static void EnableNotificationsWhenActive(bool enable) { notificationsWhenActive = enable; }
	public static void EnableSound(bool enable) { sound = enable; }
	public static void SetSubscription(bool enable) { subscribed = enable; }
	public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate) { inIdsAvailableDelegate(s_userId, "token-" + s_userId); }

	public static void PostNotification(Dictionary<string, object> data)
	{
		s_posted.Add(data);
		// In this stub, contents must be a Dictionary<string, string> with an "en" entry and
		// include_player_ids must be a List<string>, or the casts throw. Nothing is actually sent.
		Dictionary<string, string> contents = (Dictionary<string, string>)data["contents"];
		Console.WriteLine("[push] scheduled for " + data["send_after"] + " to " + string.Join(",", (List<string>)data["include_player_ids"]) + ": " + contents["en"]);
	}

	/// <summary>The host's "notify": the newest notification is opened, as a tap on the phone does.</summary>
	public static void OpenNewest()
	{
		if (s_posted.Count == 0 || s_handler == null) return;
		Dictionary<string, object> n = s_posted[s_posted.Count - 1];
		// The whole posted request is passed as the additional data, whereas the service passes
		// only the custom data sent with the notification.
		s_handler(((Dictionary<string, string>)n["contents"])["en"], n, false);
	}
}

/// <summary>Stand-in for the Google Analytics plugin: the hits go to the engine's log.</summary>
public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title) { Debug.Log("[analytics] screen " + title); }
	public void LogEvent(EventHitBuilder builder) { Debug.Log("[analytics] event " + builder.category + "/" + builder.action); }
}

public class EventHitBuilder
{
	internal string category, action;
	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}
