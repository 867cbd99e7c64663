// Stand-in for the Standard Assets image effect ColorCorrectionCurves: it keeps the saturation the
// game sets and grades no picture.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
	public float saturation = 1f;
}
