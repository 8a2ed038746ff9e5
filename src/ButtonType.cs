/// <summary>
/// Three named button-label pairs, valued zero to two in order.
/// </summary>
public enum ButtonType
{
	YesNo,
	OkCancel,
	AcceptDecline
}
