/// <summary>
/// AnimType indicates Standard type of animation
/// </summary>
public enum AnimType
{
	Linear
	,
	Overshoot
	,
	Bounce
	,
	EaseOutCubed
	,
	EaseOutQuint
	,
	EaseOutSept
	,
	EaseInCubed
	,
	EaseInQuint
	,
	EaseInSept
	,
	EaseInOutCubed
	,
	EaseInOutQuint
	,
	EaseInOutSept	
	,			
	SoftEaseOutCubed
	,
	SoftEaseOutQuint
	,
	SoftEaseOutSept
}
