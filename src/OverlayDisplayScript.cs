using UnityEngine;

/// <summary>
/// Full-screen overlay of the game scene: flashes on a hit, tints while a spell lasts and fades to
/// white at game over, by tweening the renderer's material colour.
/// </summary>
public class OverlayDisplayScript : MonoBehaviour {

	public Color damageColor = new Color(1f, 0f, 0f, 0.5f);
	public Color shieldHitColor = new Color(0f, 0.6f, 1f, 0.5f);
	public Color shieldColor = new Color(0f, 0.6f, 1f, 0.2f);
	public Color slowColor = new Color(0.5f, 0f, 1f, 0.2f);
	public float flashTime = 0.5f;
	public float tintTime = 0.25f;
	public float whiteTime = 1.0f;

	// The colour the overlay settles back to: clear, or a spell's tint while it lasts.
	private Color restColor = Color.clear;
	private bool fadedToWhite;

	// Use this for initialization
	void Start () {
		renderer.material.color = restColor;
		renderer.enabled = true;
	}

	public void TakeDamage(bool shielded) {
		if(fadedToWhite) return;
		if(shielded) {
			FadeColor(shieldHitColor, restColor, flashTime);
		} else {
			FadeColor(damageColor, restColor, flashTime);
		}
	}

	public void ActivateSpell(float length, GameSceneScript.SpellType type) {
		if(fadedToWhite) return;
		if(type == GameSceneScript.SpellType.Shield) {
			restColor = shieldColor;
		} else {
			restColor = slowColor;
		}
		FadeColor(renderer.material.color, restColor, tintTime);
		// Invoke runs on scaled time, as GameSceneScript's shieldOff and slowOff do.
		CancelInvoke("EndSpell");
		Invoke("EndSpell", length);
	}

	void EndSpell() {
		if(fadedToWhite) return;
		restColor = Color.clear;
		FadeColor(renderer.material.color, restColor, tintTime);
	}

	public void FadeToWhite() {
		fadedToWhite = true;
		CancelInvoke();
		FadeColor(renderer.material.color, Color.white, whiteTime);
	}

	void FadeColor(Color from, Color to, float time) {
		iTween.Stop(gameObject, "value");
		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "onupdate", "UpdateColor", "time", time));
	}

	void UpdateColor(Color newColor) {
		renderer.material.color = newColor;
	}
}
