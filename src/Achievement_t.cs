/// <summary>
/// Holds the ID, display name and description of one achievement; m_bAchieved always starts false.
/// </summary>
public class Achievement_t
{
	public Achievement m_eAchievementID;
	public string m_strName;
	public string m_strDescription;
	public bool m_bAchieved;

	/// <summary>
	/// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
	/// </summary>
	/// <param name="achievementID">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
	/// <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
	/// <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
	public Achievement_t(Achievement achievementID, string name, string desc)
	{
		m_eAchievementID = achievementID;
		m_strName = name;
		m_strDescription = desc;
		m_bAchieved = false;
	}
}
