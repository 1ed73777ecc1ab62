using UnityEngine;

namespace GameInput
{
	/// <summary>
	/// 控制方式，当前默认绝对，可能是相对，可能是仿网球swipe类型
	/// </summary>
	public enum ControlType{Absolute, Relative, Swipe}
	/// <summary>
	/// 轴类型，水平，垂直
	/// </summary>
	public enum AxesType{Both, Horizontal, Vertical}
}
