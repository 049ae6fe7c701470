using UnityEngine;

public partial class PlayerFire
{
	public void HitStaticEnemyRifle()
	{
		KillEnemy("Daying_on_back");
	}

	public void HitStaticEnemyGun()
	{
		KillEnemy("Daying_on_belt");
	}

	public void HitSniperLyingEnemy()
	{
		KillEnemy("Daying_on_belt");
	}

	public void HitSniperEnemy()
	{
		KillEnemy("Daying_on_back");
	}

	// The enemy that hit holds dies: its model plays the dying clip on a layer above the AI's own
	// clips, so that they leave it playing and the AI's Update sees it; it is tagged "finish" so that
	// it is not hit, locked on or counted again.
	private void KillEnemy(string dyingClip)
	{
		Animation model = hit.collider.GetComponentInChildren<Animation>();
		model[dyingClip].layer = 10;
		model.Play(dyingClip, PlayMode.StopAll);
		AudioSource.PlayClipAtPoint(UnityEngine.Random.Range(0, 2) == 0 ? enemyDie1 : enemyDie2, transform.position);
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(bloodEffect, hit.point, base.transform.rotation);
		UnityEngine.Object.Destroy(obj, 1f);
		hit.collider.tag = "finish";
		gameGUI.currentscore++;
	}
}
