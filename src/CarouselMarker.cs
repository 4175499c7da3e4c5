/*
 * Marks a carousel button; CarouselProcessor centers on and favors marked buttons.
 */
using UnityEngine;

public class CarouselMarker : MonoBehaviour {

	public bool marked = true;
	
    void Start () {
    }
    
    void Update () {
    }
}
