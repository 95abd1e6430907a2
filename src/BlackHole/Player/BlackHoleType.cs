namespace BlackHole.Player
{
	public enum BlackHoleType
	{
		Player_Local,
		AI
	}

	/// <summary>
	/// Alive must stay first: AI holes never set their state and rely on the default.
	/// </summary>
	public enum BlackHoleState
	{
		Alive,
		Invincible,
		Dead
	}
}
