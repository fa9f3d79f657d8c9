/*
 * A singleton, set in Awake, that hands each achievement and its progress straight to
 * CommunicationManager without storing or checking anything.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	public static AchievementManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// _progress from 0 to 1.
	/// </summary>
	public void RegisterAchievement(AchievementType _type, float _progress)
	{
		CommunicationManager.Instance.SendAchievement(_type, _progress);
	}
}
