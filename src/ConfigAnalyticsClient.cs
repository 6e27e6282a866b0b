/*
 * Static settings shared across the game; userId starts as a placeholder and is replaced by the
 * device identifier in AnalyticsClient.Awake.
 */
using UnityEngine;

public class ConfigAnalyticsClient {

	public static int platformVersion = 101;
	public static string userId = "default";
	public static string packageName = "com.galaxy.gun";
	public static int versionRemoteDefault = 1;
}
