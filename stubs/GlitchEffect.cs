// Stand-in for the GlitchEffect camera image effect: a renderer effect, here only a Behaviour switched on and off.
using UnityEngine;

public class GlitchEffect : Behaviour { }
