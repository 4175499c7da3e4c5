// Stand-in for Unity's water asset base (UnityStandardAssets.Water.WaterBase): the component that
// Displace requires beside it; it holds nothing the scripts read.
using UnityEngine;

namespace UnityStandardAssets.Water {
	public class WaterBase : MonoBehaviour {
	}
}
