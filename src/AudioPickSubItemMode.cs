/// <summary>
/// Seven named modes for picking audio sub-items, valued zero onward.
/// </summary>
public enum AudioPickSubItemMode
{
	Disabled
	,
	Random
	,
	RandomNotSameTwice
	,
	Sequence
	,
	SequenceWithRandomStart
	,
	AllSimultaneously
	,
    TwoSimultaneously
}
