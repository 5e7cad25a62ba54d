using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tutorial's dialogue box. Lines are queued in batches and shown one after the other, each
/// for lineTime seconds, in the tk2dTextMesh on this object.
/// </summary>
public class DialogueHandlerScript : MonoBehaviour {

	public delegate void DialogueHandler(int dialogueNum);
	/// <summary>
	/// Raised with n once line n of a batch (from 0) has been shown, then, when the batch ends and
	/// the box empties, with the number of lines of the batch.
	/// </summary>
	public static event DialogueHandler onDialogue;

	public float lineTime = 3.0f;

	private tk2dTextMesh textMesh;
	private List<string> newLines = new List<string>();
	private Queue<List<string>> batches = new Queue<List<string>>();
	private List<string> batch;
	private int lineNum;
	private float lineStart;

	// Use this for initialization
	void Start () {
		textMesh = GetComponentInChildren<tk2dTextMesh>();
		textMesh.text = string.Empty;
	}

	public void AddDialogue(string line) {
		newLines.Add(line);
	}

	public void AddFinished() {
		batches.Enqueue(newLines);
		newLines = new List<string>();
	}

	// Update is called once per frame
	void Update () {
		if(batch == null) {
			if(batches.Count == 0) return;
			batch = batches.Dequeue();
			lineNum = -1;
			NextLine();
		} else if(Time.time - lineStart >= lineTime) {
			RaiseDialogue(lineNum);
			NextLine();
		}
	}

	void NextLine() {
		lineNum += 1;
		if(lineNum < batch.Count) {
			textMesh.text = batch[lineNum];
			lineStart = Time.time;
		} else {
			textMesh.text = string.Empty;
			batch = null;
			RaiseDialogue(lineNum);
		}
	}

	void RaiseDialogue(int dialogueNum) {
		if(onDialogue != null)
			onDialogue(dialogueNum);
	}
}
