/// <summary>
/// Holds seven string constants, three for achievements and four for leaderboards, so callers can
/// refer to those identifiers by name instead of by literal value.
/// </summary>
public class Settings {

	public const string AchievementToReveal = "PLACEHOLDER - PUT YOUR ACHIEVEMENT ID HERE";
	public const string AchievementToUnlock = "PLACEHOLDER - PUT YOUR ACHIEVEMENT ID HERE";
	public const string AchievementToIncrement = "PLACEHOLDER - PUT YOUR ACHIEVEMENT ID HERE";
	public const string LeaderBallsOut = "PLACEHOLDER - PUT YOUR LEADERBOARD ID HERE";
	public const string LeaderPlatform = "PLACEHOLDER - PUT YOUR LEADERBOARD ID HERE";
	public const string LeaderMemory = "PLACEHOLDER - PUT YOUR LEADERBOARD ID HERE";
	public const string LeaderSpider = "PLACEHOLDER - PUT YOUR LEADERBOARD ID HERE";
}
