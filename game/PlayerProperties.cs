/*
 * Holds the player's stats and the three weapon objects. playerHealth is static, so PlayerFire
 * reads and writes it directly. loadPlayerProperties, called from PlayerFire.Start, turns the
 * saved "SelectedGun" value into PlayerFire's selected weapon. Update switches the breathing
 * animation between moving and idle.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerProperties : MonoBehaviour
{
	public PlayerFire SPlayerRotation;

	public GameObject GunTT;

	public GameObject GunMachine;

	public GameObject RL;

	public int playerAmmos;

	public int playerArmorPower;

	public int playerGernadesHave;

	[NonSerialized]
	public static float playerHealth;

	public void Start()
	{
		playerAmmos = 30;
		playerArmorPower = 0;
		playerGernadesHave = 0;
		playerHealth = 1000f;
	}

	public void Update()
	{
		// In the Windows editor, movement comes from FPSInputController. On other platforms it
		// comes from Joystick.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (FPSInputController.isPlayerMoveActive)
			{
				GameObject.Find("BreathAnim").animation.Play("BreathSimple");
				GameObject.Find("BreathAnim").animation["BreathSimple"].speed = 4f;
			}
			else
			{
				GameObject.Find("BreathAnim").animation.Play("IdleBreath");
			}
		}
		else if (Joystick.isPlayerMoveActive)
		{
			MonoBehaviour.print("true");
			GameObject.Find("BreathAnim").animation.Play("BreathSimple");
			GameObject.Find("BreathAnim").animation["BreathSimple"].speed = 4f;
		}
		else
		{
			MonoBehaviour.print("false");
			GameObject.Find("BreathAnim").animation.Play("IdleBreath");
		}
	}

	public void resetPlayerProperties()
	{
		playerAmmos = 30;
		playerArmorPower = 0;
		playerGernadesHave = 0;
		playerHealth = 1000f;
	}

	public void savePlayerProperties()
	{
		MonoBehaviour.print("savePlayerProperties");
	}

	public void loadPlayerProperties()
	{
		// Saved value 2 means the TT. Value 1, or no saved value, means the gun, and the missing
		// case is stored as 1.
		if (PlayerPrefs.GetInt("SelectedGun") == 2)
		{
			SPlayerRotation.SelWeapon = SPlayerRotation.WEAPON_TT;
			GunTT.SetActive(true);
			GunMachine.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("SelectedGun") == 1)
		{
			SPlayerRotation.SelWeapon = SPlayerRotation.WEAPON_GUN;
			GunMachine.SetActive(true);
			GunTT.SetActive(false);
		}
		else
		{
			SPlayerRotation.SelWeapon = SPlayerRotation.WEAPON_GUN;
			GunMachine.SetActive(true);
			GunTT.SetActive(false);
			PlayerPrefs.SetInt("SelectedGun", 1);
			PlayerPrefs.Save();
		}
	}

	public void Main()
	{
	}
}
