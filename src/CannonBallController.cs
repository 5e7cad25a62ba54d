using UnityEngine;

/// <summary>
/// A cannonball (tagged CannonBall) that the player's weapons burst.
/// </summary>
public class CannonBallController : MonoBehaviour {

	public GameObject explosionPrefab;

	private bool exploded;

	/// <summary>
	/// Every caller passes true: the player's weapon hit the ball.
	/// </summary>
	public void Explode(bool hitByPlayer) {
		// Two hits in one frame burst it once; Destroy only takes effect at the end of the frame.
		if(exploded) return;
		exploded = true;

		GameObject explosionObj = Instantiate(explosionPrefab, transform.position, explosionPrefab.transform.rotation) as GameObject;
		explosionObj.SetActive(true);
		Destroy(explosionObj, 5);

		SoundPlayerScript soundPlayer = GameGlobals.GetSoundPlayer();
		soundPlayer.PlaySound(soundPlayer.aBomb);

		Destroy(gameObject);
	}
}
