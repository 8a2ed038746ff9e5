// Stand-in for the FrostEffect camera image effect.
public class FrostEffect : UnityEngine.MonoBehaviour { }
