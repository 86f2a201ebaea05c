using UnityEngine;

// Marks a screen object that GameController holds: the fading mask, the thank-you, the
// information window and the alert.
public class Scene : MonoBehaviour
{
}
