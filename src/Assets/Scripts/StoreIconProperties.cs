/*
 * Holds an Image reference that is assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreIconProperties : MonoBehaviour {

    public Image myImage;

}
