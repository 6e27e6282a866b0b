/*
 * Scene singleton around UM_GameServiceManager. It subscribes to its connect and disconnect events
 * in Awake and unsubscribes in OnDestroy, and it runs the connect handler at once if a connection
 * already exists. It also exposes state-guarded connect and disconnect calls and achievement calls
 * bound to two fixed achievement ids.
 */
using UnityEngine;

public class GameServiceControler : MonoBehaviour {
	string TEST_ACHIEVEMENT_1_ID = "AchievementSample_1";
	string TEST_ACHIEVEMENT_2_ID = "AchievementSample_2";
	static GameServiceControler instance;
	public static GameServiceControler Instance
	{
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		// Destroy is deferred, so a duplicate still subscribes below; its OnDestroy removes those
		// handlers again.
		if (instance != null) Destroy(gameObject);
		else
		{ instance = this;
		}

		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
		
		// The connect event may have fired before this object existed, so the current state is
		// checked once here.
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			OnPlayerConnected();
		}
	}

	void OnDestroy()
	{
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}

	public void DisconnectService()
	{
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			UM_GameServiceManager.Instance.Disconnect();
		}
	}

	public void ConnectService()
	{
		// Connects only from the DICONNECTED or UNKNOWN states; any other state leaves the call
		// without effect.
		if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.DICONNECTED || UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.UNKNOWN) {
			UM_GameServiceManager.Instance.Connect();
		}
	}

	public void ShowAchievement()
	{
		UM_GameServiceManager.Instance.ShowAchievementsUI();
	}
	public void IncrementAchievement(float progress)
	{
		// The caller's progress value is passed through unchanged to the second fixed achievement
		// id.
		UM_GameServiceManager.Instance.IncrementAchievement(TEST_ACHIEVEMENT_2_ID, progress);
	}

	public void ResetAchievement()
	{
		UM_GameServiceManager.Instance.ResetAchievements();
	}

	public void ReportAchievement()
	{
        UM_GameServiceManager.Instance.UnlockAchievement(TEST_ACHIEVEMENT_1_ID);
	}

	private void OnPlayerConnected() {
	}

    //when disconnect from games services
	private void OnPlayerDisconnected() {
	}
	
}
