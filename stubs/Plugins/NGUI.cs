// Stand-in for NGUI: the widgets hold the values the scripts set and read.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text { get; set; } = ""; }

public class UIPanel : MonoBehaviour { public float alpha { get; set; } = 1f; }

public class UIProgressBar : MonoBehaviour { public float value { get; set; } = 1f; }

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour { public string value { get; set; } = ""; }

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public int group;
    public bool value { get; set; }
}

public class UIButton : MonoBehaviour { public static UIButton current; }

public class UIGrid : MonoBehaviour
{
    public enum Sorting { None, Alphabetic }
    public Sorting sorting;
    public bool repositionNow { get; set; }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
}

public class UIAnchor : MonoBehaviour { public Vector2 relativeOffset; }

public class UITexture : MonoBehaviour { public Texture mainTexture { get; set; } }

public class UISprite : MonoBehaviour { }
