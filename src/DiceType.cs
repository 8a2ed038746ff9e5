/// <summary>
/// Four dice kinds, valued zero to three in declaration order.
/// </summary>
public enum DiceType
{
	regularDice,
	TriangularDice,
	Octagonal,
	Cowry
}
