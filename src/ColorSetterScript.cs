using UnityEngine;

/// <summary>
/// On each body child of the zombie: tints every renderer under it for the hit flash.
/// </summary>
public class ColorSetterScript : MonoBehaviour {

	public void SetColor(Color newColor) {
		// Inactive ones too: InitZombie resets the colour while the pooled zombie is still inactive.
		foreach(Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.material.color = newColor;
		}
	}

	public void ResetColor() {
		SetColor(Color.white);
	}

	/// <summary>
	/// Stops the colour tweens (type "value") that TargetLifeScript.ShowDamage runs on the zombie,
	/// leaving its path tween, named "zombie", running.
	/// </summary>
	public void DeleteAllTweens() {
		iTween.Stop(transform.parent.gameObject, "value");
	}
}
