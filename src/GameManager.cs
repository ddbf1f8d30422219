/// <summary>
/// Holds game-wide settings and progress in one lazily created plain object, reached only through
/// Instance because the constructor is private; being static, it keeps its values across scene
/// loads for the life of the app.
/// </summary>
public class GameManager
{
	private static GameManager instance;

	public int characterID;

	public int stagesUnlocked;

	public int StageSelected;

	public int SaveplayerPrefs;

	public int WoundCounter;

	public int ToolCounter;

	public bool isMute;

	public bool isShowAd;

	public bool isDouble;

	public bool isDental;

	public int LevelId;

	public int level;

	public bool isScene;

	public bool isXrayDone;

	public bool isInjection;

	public bool isInjectionComplete;

	private GameManager()
	{
	}

	public static GameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}
}
