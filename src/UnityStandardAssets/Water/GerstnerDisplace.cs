/*
 * Adds no members; it takes the shader keyword switching of Displace as it is.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
	[ExecuteInEditMode]
	[RequireComponent (typeof(WaterBase))]
	public class GerstnerDisplace : Displace
	{
	}
}
