/*
 * Wraps Google Play Games sign-in, the distance leaderboard and a cloud save slot. Start
 * configures and activates the platform with saved games enabled, which the other methods need,
 * since they cast Social.Active to PlayGamesPlatform. Saving and loading are callback chains: they
 * open the slot named saveData with automatic conflict resolution, then commit or read bytes,
 * which hold a GameData as UTF-8 JSON. A successful sign-in loads the cloud copy over the local
 * data.
 */
using System.Text;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class googlePlay : MonoBehaviour {

	public delegate void ButtonClick();
    static         GameData   m_data;

    static string   m_saveName = "saveData";
    static System.Action<bool> pt;

    public static event ButtonClick logInEvent;
	// Use this for initialization
	void Start () {
        // Enable debug logs (this is very useful during
        // development!)
        PlayGamesClientConfiguration config = new
            PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Play Games platform. This will make it the default
        // implementation of Social.Active
        PlayGamesPlatform.Activate();

	}

	public static bool IsLogIn() {
		return Social.localUser.authenticated;
	}

	public static void LogIn(bool _ach = false, bool _scores = false) {

		// The callback runs when authentication finishes, not before LogIn returns; on failure
		// nothing is shown or loaded.
		Social.localUser.Authenticate ((bool success) => {
			if (success)
            {
				if (_ach)
					Social.ShowAchievementsUI ();
				if(_scores) {
                    // The best distance is sent before the leaderboard opens.
                    PostScore();
                    Social.ShowLeaderboardUI ();
				}
                SettingMenu.ChangeSingButton();
              LoadData();
            }

		});


	}


	public static void LogOut() {
		PlayGamesPlatform.Instance.SignOut ();
    }

    /// <summary>
    /// Without sign-in nothing is written. The data waits in a static field until the open callback
    /// serializes it, so a second save before that callback replaces what gets written. When copies
    /// conflict, the one with the longest play time wins.
    /// </summary>
    public static void SaveData(GameData _data) {
        if (!Social.localUser.authenticated)
            return;
        m_data = _data;

        ISavedGameClient clientForWrite =  ((PlayGamesPlatform)Social.Active).SavedGame;

         clientForWrite.OpenWithAutomaticConflictResolution(
              m_saveName,
              DataSource.ReadCacheOrNetwork,
              ConflictResolutionStrategy.UseLongestPlaytime,
              SavedGameOpenedForWrite);

    }

    /// <summary>
    /// Has no sign-in check of its own; LogIn calls it from its success branch.
    /// </summary>
    public static void LoadData() {
        ISavedGameClient clientForRead = ((PlayGamesPlatform)Social.Active).SavedGame;
        clientForRead.OpenWithAutomaticConflictResolution(
                m_saveName,
           DataSource.ReadCacheOrNetwork,
           ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpenedForRead);
    }

    static void SavedGameOpenedForWrite(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            byte[] savedData = DataToBytes();

            string descriptionV;
            // The description carries the local time of the save.
            if (game.Filename.Equals(m_saveName))
                descriptionV = "Autosaved game at " + System.DateTime.Now;
            else
                descriptionV = "Saved Game at " + System.DateTime.Now;

            SavedGameMetadataUpdate.Builder builderV = new SavedGameMetadataUpdate.Builder();
            SavedGameMetadataUpdate updatedMetadata = builderV.WithUpdatedDescription(descriptionV).Build();

            ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, savedData, SavedGameWritten);
        }

    }
    /// <summary>
    /// Failed opens are dropped without a message, as are failed reads in SavedGameLoaded.
    /// </summary>
    public static void SavedGameOpenedForRead(SavedGameRequestStatus status, ISavedGameMetadata game)
    {

        if (status == SavedGameRequestStatus.Success)
        {
            ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(
                    game, SavedGameLoaded);
        }
    }

    public static void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ReadValuesFromBytes(data);

        }
    }

    private static void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
    }

    static byte[] DataToBytes()
    {
        return Encoding.UTF8.GetBytes(JsonUtility.ToJson(m_data));
    }

    private static void ReadValuesFromBytes(byte[] data)
    {
        try
        {
            // Malformed JSON is logged instead of thrown. A slot that was never written holds no
            // data and leaves the game as it is; a saved copy replaces the game's data and is
            // written to the local file.
            GameData loadedData = JsonUtility.FromJson<GameData>(Encoding.UTF8.GetString(data));
            if (loadedData != null)
            {
                GameControl.gameData = loadedData;
                // Unlocked characters and the coin count are copied from the loaded data into
                // CharManager before the local save.
                CharManager.SetOpenCharArray(loadedData.m_arrOpenedChar);
                CharManager.coin = loadedData.m_coinCount;
                GameControl.Save();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Error when reading stream: " + e.Message);
        }
    }

    /// <summary>
    /// Reports the stored best distance; the result callback ignores success or failure.
    /// </summary>
    public static void PostScore() {
        Social.ReportScore(GameControl.gameData.m_distanceMax, "YOUR_LEADERBOARD_ID", (bool success) => {
        });
    }

}
