public class LocalPlayer : Singleton<LocalPlayer>
{
	public int HeadId
	{
		get { return PlayerPrefsManager.GetInt("LocalPlayerHeadId", 0); }
		set { PlayerPrefsManager.SetInt("LocalPlayerHeadId", value); }
	}

	public int BodyId
	{
		get { return PlayerPrefsManager.GetInt("LocalPlayerBodyId", 0); }
		set { PlayerPrefsManager.SetInt("LocalPlayerBodyId", value); }
	}

	public int LegsId
	{
		get { return PlayerPrefsManager.GetInt("LocalPlayerLegsId", 0); }
		set { PlayerPrefsManager.SetInt("LocalPlayerLegsId", value); }
	}
}
