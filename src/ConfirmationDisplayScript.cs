using UnityEngine;

/// <summary>
/// A store display (purchase confirmed, not enough gold) that the store buttons drop in; it stays
/// for showTime seconds, then moves out of view.
/// </summary>
public class ConfirmationDisplayScript : MonoBehaviour {

	public float showTime = 2.0f;
	public float moveTime = 0.5f;

	private Vector3 moveEnd;

	/// <summary>
	/// Called as the display drops in; another call restarts the wait.
	/// </summary>
	public void SetMoveEnd(Vector3 end) {
		moveEnd = end;
		CancelInvoke("MoveOut");
		Invoke("MoveOut", showTime);
	}

	void MoveOut() {
		iTween.MoveTo(gameObject, iTween.Hash("time", moveTime, "position", moveEnd));
	}
}
