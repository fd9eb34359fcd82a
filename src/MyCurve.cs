/*
 * Holds two editable curves from (0,0) to (1,1), one ease-in-out and one linear.
 */
using UnityEngine;

/// <summary>
/// 金币飞行曲线
/// </summary>
public class MyCurve : MonoBehaviour
{
    public AnimationCurve curve1 = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public AnimationCurve curve2 = AnimationCurve.Linear(0, 0, 1, 1);
}
