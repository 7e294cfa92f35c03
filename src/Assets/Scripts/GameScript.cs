using UnityEngine;

// The game's root object: the rate-me prompt hides and shows its child Canvas.
public class GameScript : MonoBehaviour {

}
