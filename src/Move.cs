using UnityEngine;

public class Move : MonoBehaviour {

}
