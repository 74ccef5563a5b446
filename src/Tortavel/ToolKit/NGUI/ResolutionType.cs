/*
 * Resolution tiers None, SD, HD and SHD, numbered 0 to 3.
 */
using UnityEngine;

namespace Tortavel.ToolKit.NGUI
{
	public enum ResolutionType
	{
		None,
		SD,
		HD,
		SHD
	}
}
