// Stand-in for 2D Toolkit's text mesh and sprite components: the text mesh only holds the text it
// shows (nothing is drawn); the sprite has no member the game uses.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = "";
}

public class tk2dSprite : MonoBehaviour
{
}
