// Stand-in for the motion blur camera image effect: a plain component, as there is no renderer here.
using UnityEngine;

public class MotionBlur : MonoBehaviour { }
