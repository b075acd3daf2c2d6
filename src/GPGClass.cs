/// <summary>
/// Holds the string identifiers for one leaderboard and five achievements as constants, so callers
/// refer to them by name instead of repeating literals.
/// </summary>
static public class GPGClass {

public const string leaderboard_distance = "LEADERBOARD_DISTANCE_ID";
public const string achievement_fly_100 = "ACHIEVEMENT_FLY_100_ID";
public const string achievement_fly_300 = "ACHIEVEMENT_FLY_300_ID";
public const string achievement_10_character = "ACHIEVEMENT_10_CHARACTER_ID";
public const string achievement_new_character = "ACHIEVEMENT_NEW_CHARACTER_ID";
public const string achievement_get_gift = "ACHIEVEMENT_GET_GIFT_ID";

}
