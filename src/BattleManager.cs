/*
 * Exposes itself statically so that a wrong answer costs the assigned player 10 HP.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleManager : MonoBehaviour
{
	public Character player;

	public static BattleManager instance;

	void Awake()
	{
		instance = this;
	}

	public void Wrong()
	{
		player.Damage(10);
	}

	public void Correct()
	{

	}
}
