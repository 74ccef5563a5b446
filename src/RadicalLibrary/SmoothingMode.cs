/*
 * Four smoothing modes, smooth, damp, lerp and slerp, numbered 0 to 3.
 */
using UnityEngine;

namespace RadicalLibrary
{
  public enum SmoothingMode { smooth, damp, lerp, slerp };
}
