/*
 * Tracks hit points, fires the Damaged animator trigger on each hit and shows hp/maxHP as the
 * bar's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
	public int hp = 100;
	public int maxHP = 100;
	Animator anim;

	public Image healthBar;

	public void Awake()
	{
		anim = GetComponent<Animator>();
	}


	public void TriggerAnim(string message)
	{
		anim.SetTrigger(message);
	}


	public void Damage(int amount)
	{
		hp -= amount;
		TriggerAnim("Damaged");
		UpdateUI();
	}

	public void UpdateUI()
	{
		// The float cast keeps 50/100 at 0.5 instead of integer 0.
		healthBar.fillAmount = (float)hp / maxHP;
	}

}
