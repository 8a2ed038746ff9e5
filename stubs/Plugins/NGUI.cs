// Stand-in for NGUI: the widgets hold the values the scripts set and read.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text { get; set; } = ""; }

public class UIPanel : MonoBehaviour { public float alpha { get; set; } = 1f; }

public class UIProgressBar : MonoBehaviour { public float value { get; set; } = 1f; }

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour { public string value { get; set; } = ""; }

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    static readonly List<UIToggle> live = new List<UIToggle>();
    public int group;
    // The toggle's On Value Change handlers; they run with `current` set to this toggle, as a click makes them.
    public List<Action> onChange = new List<Action>();
    bool state;

    public bool value
    {
        get => state;
        set
        {
            if (state == value) return;
            state = value;
            if (value && group != 0)
                foreach (UIToggle other in live.ToArray())
                    if (other != this && other.group == group) other.value = false;
            UIToggle before = current;
            current = this;
            foreach (Action handler in onChange) handler();
            current = before;
        }
    }

    void OnEnable() => live.Add(this);
    void OnDisable() => live.Remove(this);
}

public class UIButton : MonoBehaviour { public static UIButton current; }

public class UIGrid : MonoBehaviour
{
    public enum Sorting { None, Alphabetic }
    public Sorting sorting;
    /// <summary>
    /// Setting repositionNow only stores the flag here; NGUI's grid repositions its children on its
    /// next update.
    /// </summary>
    public bool repositionNow { get; set; }
}

/// <summary>
/// Nothing moves toward target here, unlike NGUI's SpringPanel.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
}

public class UIAnchor : MonoBehaviour { public Vector2 relativeOffset; }

public class UITexture : MonoBehaviour { public Texture mainTexture { get; set; } }

public class UISprite : MonoBehaviour { }
