using UnityEngine;

// The player's radar; EventHandler turns it off and on.
public class RadarSystem : MonoBehaviour {
}
