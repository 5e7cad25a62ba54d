/*
 * Declares an empty component, which ScriptFinder looks up by type.
 */
using UnityEngine;

public class PluginSetupScript : MonoBehaviour {
}
