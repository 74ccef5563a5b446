/*
 * Easing curve kinds, seven in all, from Step and Linear through Quintic.
 */
using UnityEngine;

namespace RadicalLibrary
{

  public enum EasingType { Step, Linear, Sine, Quadratic, Cubic, Quartic, Quintic };

}
